/*
 * Collects a work-set name and a set-as-active choice, hands them to a shared handler object and
 * raises the host's external event, then waits for a callback to report the outcome. The OK button
 * stays disabled until that callback runs, and the window closes only on success.
 */
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.FamilyReviser.ViewModels;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AlneNex.One.FamilyReviser.UI.UserControls
{
    /// <summary>
    /// WorksetsCreate.xaml 的交互逻辑
    /// </summary>
    public partial class WorksetsCreate : AlneNexWindow
    {
        public WorksetsCreate()
        {
            InitializeComponent();
            Closed += (s, args) => WorksetCreateHandler.Instance.Evnet -= ModelActivedHandler;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            okButton.IsEnabled = false;
            var text = worksetNameBox.Text;
            var isCheck = setAsActiveCheckBox.IsChecked == true;
            // Subscribes on each click; the handler removes itself when called, so subscriptions
            // do not pile up across retries.
            WorksetCreateHandler.Instance.Evnet += ModelActivedHandler;
            WorksetCreateHandler.Instance.NameText = text;
            WorksetCreateHandler.Instance.IsOpenChecked = isCheck;
            var requestTemp = WorksetCreateHandler.ExternalEvent.Raise();

        }

        /// <summary>
        /// Unsubscribes first so each OK click gets one callback, then runs the result on the
        /// window's thread. The empty invoke at Background priority returns only after queued
        /// higher-priority work has run.
        /// </summary>
        private void ModelActivedHandler(bool isSuccess, string message)
        {
            WorksetCreateHandler.Instance.Evnet -= ModelActivedHandler;
            this.Dispatcher.Invoke(delegate {
                MessageHandler(isSuccess, message);
            });
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
        }
        private void MessageHandler(bool isSuccess,string message) 
        {
            okButton.IsEnabled = true;
            if (isSuccess)
            {
                var x = FamilyReviserModeless.MessageBoxShow(message, Title, MessageBoxButton.OK, MessageBoxImage.Information);
                this.Close();
            } 
            else
            {
                var x = FamilyReviserModeless.MessageBoxShow(message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
