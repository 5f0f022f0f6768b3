/*
 * Window-service contract of the manual-ordering window. The main view model keeps one such window
 * and brings it back to the front with Activate instead of opening a second one.
 */
namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;

public interface IOrderManually : IUIService<IOrderManuallyViewModel>
{
    /// <summary>
    /// Same shape as Window.Activate, which returns whether the window became active.
    /// </summary>
    bool Activate();
}
