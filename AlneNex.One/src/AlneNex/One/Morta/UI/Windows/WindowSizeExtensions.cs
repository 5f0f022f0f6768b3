/*
 * Sizes an upload or connect window to its content, within the screen's work area, and centres it
 * on its owner (or the screen); Log writes the windows' start-up steps to the add-in's log.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Morta.UI.Windows
{
    internal static class WindowSizeExtensions
    {
        internal static void SetWindowSize(this Window window)
        {
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.MaxWidth = SystemParameters.WorkArea.Width;
            window.MaxHeight = SystemParameters.WorkArea.Height;
            window.WindowStartupLocation = window.Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
        }
    }

    internal static class Log
    {
        internal static LogWriter Logger { get; } = new LogWriter();

        internal sealed class LogWriter
        {
            public void Write([CallerFilePath] string file = "", [CallerMemberName] string member = "") =>
                GeneralFunction.GetService<ICustomLogger>()?.Info("step", file, member);
        }
    }
}
