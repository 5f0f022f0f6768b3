/*
 * Progress dialog whose Refresh and CloseWindow go through its dispatcher, so callers on any
 * thread can use them.
 */
using AlneNex.One.Commons.WindowControl;
using System.Windows;

namespace AlneNex.One.Commons.UI.Progress
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : AlneNexWindow, IProgressWindow
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }

        public void Refresh()
        {
            // Invoking an empty action at Background priority blocks until higher-priority queued
            // work, such as layout and rendering, has run, so the window repaints during long work
            // on the UI thread.
            Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.Background);
        }

        public void CloseWindow()
        {
            Dispatcher.Invoke(Close);
        }
    }
}
