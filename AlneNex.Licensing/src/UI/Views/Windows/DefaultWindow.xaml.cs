using System.ComponentModel;
using System.Windows;
using AlneNex.Licensing.UI;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Views.Windows
{
    public partial class DefaultWindow : Window, ILoginWindow
    {
        private readonly IMessenger messenger;

        public DefaultWindow()
        {
            this.InitializeComponent();
        }

        public DefaultWindow(IMessenger messenger) : this()
        {
            this.messenger = messenger;
            this.messenger.Register<CloseMessage>(this.OnCloseMessage);
            this.Closing += (System.Object sender, CancelEventArgs e) =>
            {
                this.messenger.Unregister<CloseMessage>(this.OnCloseMessage);
            };
        }

        public DefaultWindow(IMessenger messenger, ResourceDictionary resourceDictionary) : this(messenger)
        {
            this.Resources.MergedDictionaries.Add(resourceDictionary);
        }

        private void OnCloseMessage(CloseMessage message)
        {
            this.Close();
        }
    }
}
