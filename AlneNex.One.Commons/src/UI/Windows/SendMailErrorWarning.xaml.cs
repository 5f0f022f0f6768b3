/*
 * Error notice window that lets the user open a pre-filled support e-mail or the folder holding
 * the log file; the subject and body are stored at construction and used only when the e-mail link
 * is clicked.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Commons.UI.Windows
{
    /// <summary>
    /// Interaction logic for SendMailErrorWarning.xaml
    /// </summary>
    public partial class SendMailErrorWarning : AlneNexWindow
    {
        string mailSubject;
        string mailBody;

        public SendMailErrorWarning(string subject, string body)
        {
            this.InitializeComponent();
            this.mailSubject = subject;
            this.mailBody = body;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Both parts are escaped with Uri.EscapeDataString so spaces, ampersands and line
            // breaks stay inside their query values.
            ProcessStartInfo sInfo = new ProcessStartInfo($"mailto:support@vendor.example?subject={Uri.EscapeDataString(mailSubject)}&body={Uri.EscapeDataString(mailBody)}");
            sInfo.UseShellExecute = true;
            Process p = Process.Start(sInfo);
            e.Handled = true;
        }

        private void LogHyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Takes the directory part of the combined path, so a file name like app\run.log under
            // LogFolder opens the app subfolder; if that folder doesn't exist nothing is launched.
            var logPath = Path.GetDirectoryName(Path.Combine(Utils.LogPathGetter.LogFolder, this.LogFileName));
            if(Directory.Exists(logPath))
            {
                ProcessStartInfo sInfo = new ProcessStartInfo(Path.GetFullPath(logPath));
                sInfo.UseShellExecute = true;
                Process p = Process.Start(sInfo);
            }

            e.Handled = true;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
