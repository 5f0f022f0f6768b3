/*
 * Short notices to the user in the add-in's message dialog. The notice waits the given number of
 * milliseconds first, so the click or key press that led to it has finished; the wait resumes on
 * the calling (UI) thread, which then shows the dialog.
 */
using System.Threading.Tasks;
using AlneNex.One.Commons.UI.Windows;

namespace AlneNex.One.SectionBox;

public static class SnackbarHelpers
{
    public static async void ShowGenericMessageWithDelay(string message, int delayMilliseconds)
    {
        await Task.Delay(delayMilliseconds);
        ShowMessage.Show(message);
    }
}
