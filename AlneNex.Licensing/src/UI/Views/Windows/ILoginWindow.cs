/*
 * Marks the window that Startup shows for the licensing flows: a WPF Window that closes itself on
 * a CloseMessage (DefaultWindow, or a host's own window).
 */
namespace AlneNex.Licensing.UI.Views.Windows
{
    public interface ILoginWindow
    {
    }
}
