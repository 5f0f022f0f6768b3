/*
 * Login window that closes itself when a CloseMessage arrives through the messenger it was given.
 */
using AlneNex.Licensing.UI;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.ViewModels;
using AlneNex.Licensing.UI.Views.Windows;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Commons.Licensing
{ 
    public partial class MainWindow : AlneNexWindow, ILoginWindow
    {
        private readonly IMessenger _messenger;

        public MainWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the XAML loads first. The handler is
        /// unregistered on closing so the messenger stops calling it. A window built without a
        /// messenger ignores CloseMessage.
        /// </summary>
        public MainWindow(IMessenger messenger):this()
        {
            this._messenger = messenger;
            _messenger.Register<CloseMessage>(HandleMessage);
            this.Closing += (sender, e) =>
            {
                _messenger.Unregister<CloseMessage>(HandleMessage);
            };
        }

        private void HandleMessage(CloseMessage obj)
        {
            this.CloseWindow();
        }
    }
}
