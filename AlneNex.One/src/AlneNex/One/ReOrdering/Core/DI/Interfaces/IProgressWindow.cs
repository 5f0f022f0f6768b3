/*
 * Progress-window contract: two methods take a percent and optional text that defaults to empty,
 * plus a label.
 */
namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
public interface IProgressWindow : IUIService<object>
{
    void TrackProgress(int percent, string additionalInfo = "");
    void PropagateProgressToView(int percent, string additionalInfo = "");
    string LabelMessage { get; set; }

}
