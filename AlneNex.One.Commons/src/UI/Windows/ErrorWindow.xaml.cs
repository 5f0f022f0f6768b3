/*
 * Shows an exception report in a dialog and lets the user copy it, mail it, or open help and
 * update links. Either constructor captures the exception details into readonly fields, then
 * WriteErrorReport renders them into the read-only rich text box. GetErrorMessage renders the same
 * fields as plain text for the clipboard and the mail body. After the window loads, an update
 * check runs, and if it reports IsMonthlyFarvorite the top hint row is collapsed and the update
 * panel is shown instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Windows.Threading;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.WindowControl;
using AlneNex.Licensing;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Services;
using Environment = System.Environment;
using File = System.IO.File;
using System.Reflection;
using System.Diagnostics;

namespace AlneNex.One.Commons.UI.Windows
{
    /// <summary>
    /// Interaction logic for ErrorWindow.xaml
    /// </summary>
    public partial class ErrorWindow : AlneNexWindow
    {
        /// <summary>
        /// A snapshot of the exception, set once in a constructor. Both the rendered report and the
        /// plain-text message read these fields, so they must be assigned before WriteErrorReport
        /// runs.
        /// </summary>
        private readonly string m_ErrorName;
        private readonly string m_FullName;
        private readonly string m_Error;
        private readonly string m_StackTrace;
        private readonly string m_InnerException;
        private readonly string m_OsVersion;


        /// <summary>
        /// Null messages become empty strings, so the report shows blank values instead of failing.
        /// From the inner exception only the direct one's message is kept, not its type or stack
        /// trace.
        /// </summary>
        public ErrorWindow(
            Exception ex, string pluginName)
        {
            InitializeComponent();

            // The update check starts only once the window has loaded. ConfigureAwait(true) keeps
            // the continuation on the UI thread that owns the controls.
            Loaded += async (s, e) =>
                await HideUpdateOS().ConfigureAwait(true);


            // The title is the plugin name, a space, then the version; for example, name "Tools"
            // and version "2.1" give "Tools 2.1".
            Title = pluginName + " " + PluginHelpers.PluginVersion();
            PluginHelpers.SetPluginName(this, pluginName);

            var type = ex.GetType();
            m_ErrorName = type.Name;
            m_FullName = type.FullName;
            m_Error = ex.Message ?? "";

            var inEx = ex.InnerException;
            m_InnerException = inEx == null ? "" : inEx.Message ?? "";

            m_StackTrace = ex.StackTrace ?? "";

            // Read from the running process environment rather than from the exception, so it
            // reflects the machine at the time the window is created.
            m_OsVersion = Environment.OSVersion.FormatOSVersion();
            WriteErrorReport();
        }
        /// <summary>
        /// Takes already extracted exception parts and stores them exactly as passed, without the
        /// null-to-empty replacement done by the other constructor.
        /// </summary>
        public ErrorWindow(
            string eName, string fullName, string errorMessage, string innerException, string stackTrace, string pluginName)
        {
            InitializeComponent();

            Loaded += async (s, e) =>
                await HideUpdateOS().ConfigureAwait(true);


            Title = pluginName + " " + PluginHelpers.PluginVersion();
            PluginHelpers.SetPluginName(this, pluginName);

            m_ErrorName = eName;
            m_FullName = fullName;
            m_Error = errorMessage;
            m_InnerException = innerException;
            m_StackTrace = stackTrace;

            var osv = Environment.OSVersion;
            m_OsVersion = osv.FormatOSVersion();
            WriteErrorReport();
        }
        /// <summary>
        /// Runs the shared update check first. The panel swap is queued through the Dispatcher so
        /// the controls are changed on their own thread.
        /// </summary>
        private async Task HideUpdateOS()
        {
            await UpdateWebHelper.InitUpdate(RevitService.CurrentUIApplication)
                .ConfigureAwait(true);

            if (UpdateWebHelper.IsMonthlyFarvorite)
            {
                await Dispatcher.InvokeAsync(HideEnsureUpdateOS);
            }
        }

        /// <summary>
        /// Each label and value pair becomes its own paragraph with a bold label, and the new
        /// document replaces any earlier content of ReportTextBox. The stack trace is not shown
        /// here; it appears only in the text from GetErrorMessage.
        /// </summary>
        private void WriteErrorReport()
        {
            var flowDocument = new FlowDocument();

            var p = new Paragraph();
            p.Inlines.Add(new Bold(new Run("Version Build: ")));
            p.Inlines.Add(new Run(PluginHelpers.VersionNumber()));
            flowDocument.Blocks.Add(p);

            p = new Paragraph();
            p.Inlines.Add(new Bold(new Run("Revit Version: ")));
            // The Revit version is read from the current UI application each time the report is
            // rendered, not stored in a field.
            p.Inlines.Add(new Run(RevitService.CurrentUIApplication.Application.VersionNumber));
            flowDocument.Blocks.Add(p);

            p = new Paragraph();
            p.Inlines.Add(new Bold(new Run("Error Name: ")));
            p.Inlines.Add(new Run(m_ErrorName));
            flowDocument.Blocks.Add(p);

            var p1 = new Paragraph();
            p1.Inlines.Add(new Bold(new Run("Full Name: ")));
            p1.Inlines.Add(new Run(m_FullName));
            flowDocument.Blocks.Add(p1);

            var p3 = new Paragraph();
            p3.Inlines.Add(new Bold(new Run("Inner Exception: ")));
            p3.Inlines.Add(new Run(m_InnerException));
            flowDocument.Blocks.Add(p3);

            var p4 = new Paragraph();
            p4.Inlines.Add(new Bold(new Run("Exception: ")));
            p4.Inlines.Add(new Run(m_Error));
            flowDocument.Blocks.Add(p4);

            var pOs = new Paragraph();
            pOs.Inlines.Add(new Bold(new Run("OS Version: ")));
            pOs.Inlines.Add(new Run(m_OsVersion));
            flowDocument.Blocks.Add(pOs);

            var mailParagraph = new Paragraph();
            mailParagraph.Inlines.Add(new Run($"AlneNex Technical Support: "));
            mailParagraph.Inlines.Add(new Bold(new Run($"support@vendor.example")));
            flowDocument.Blocks.Add(mailParagraph);

            ReportTextBox.Document = flowDocument;
        }

        private void btnCopyToClipBoard_Click(object sender, RoutedEventArgs e)
        {
            // Clipboard text starts with a plugin name line. The mail leaves that line out of the
            // body and puts the name in the subject instead.
            Clipboard.SetText(GetErrorMessage(true));
        }


        private void btnSendMail_Click(object sender, RoutedEventArgs e)
        {
            var subject = PluginHelpers.PluginName(this) + " - Error";
            var body = GetErrorMessage();
            try
            {
                // The mail client is created late-bound through COM and driven through dynamic. If
                // nothing is registered under the ProgID, the null type makes CreateInstance throw
                // and the catch below takes over.
                var outlookType = Type.GetTypeFromProgID("Outlook.Application");
                dynamic outlook = Activator.CreateInstance(outlookType);
                dynamic mail = outlook.CreateItem(0);
                mail.To = "support@vendor.example";
                mail.Subject = subject;
                mail.Body = body;

                //Collect log file
                if (AttachReportCheckBox.IsChecked == true)
                {
                    // The log path is built from the logger's folder, a relative parent segment
                    // and the plugin name. A missing file is skipped without notice, so the mail
                    // still opens without an attachment.
                    var logPath = Path
                        .GetDirectoryName(GeneralFunction.GetService<
                            ICustomLogger>().FileName).Combine("..\\..", PluginHelpers.PluginName(this)); 
                    if (File.Exists(logPath))
                    {
                        mail.Attachments.Add(logPath, 1, Type.Missing, Type.Missing);
                    }
                }

                mail.Display(true);
            }
            catch (Exception)
            {
                // Any failure while creating, filling or showing the mail ends here. The fallback
                // dialog gets the same subject and body and is shown modally, owned by this
                // window.
                var sw = new SendMailErrorWarning(subject, body);
                sw.Owner = this;
                sw.ShowDialog();
            }
        }
        /// <summary>
        /// Plain-text counterpart of WriteErrorReport, one "Label: value" line per field. Unlike
        /// the rich text report, it also includes the plugin version and the stack trace.
        /// </summary>
        private string GetErrorMessage(bool includePluginName = false)
        {
            var sb = new StringBuilder();
            if (includePluginName)
                sb.AppendLine($"Plugin Name: {PluginHelpers.PluginName(this)}");
            sb.AppendLine($"Version Build: {PluginHelpers.VersionNumber()}")
                .AppendLine($"Revit Version: {RevitService.CurrentUIApplication.Application.VersionNumber}")
                .AppendLine($"Plugin Version: {PluginHelpers.PluginVersion()}")
                .AppendLine($"Error Name: {m_ErrorName}")
                .AppendLine($"Error Fullname: {m_FullName}")
                .AppendLine($"Message: {m_Error}")
                .AppendLine($"Inner Exception: {m_InnerException}")
                .AppendLine($"Stack Trace: {m_StackTrace}")
                .AppendLine($"OS Version: {m_OsVersion}");
            return sb.ToString();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.TryCloseWindow();
        }

        /// <summary>
        /// Both unchecking and collapsing are needed: btnSendMail_Click attaches the log only when
        /// IsChecked is true, so a hidden but checked box would still attach it.
        /// </summary>
        public void HideAttachReport()
        {
            AttachReportCheckBox.IsChecked = false;
            AttachReportCheckBox.Visibility = Visibility.Collapsed;
        }

        private void Hyperlink_RevitUpdate(object sender, RequestNavigateEventArgs e)
        {
            RunURL(UrlHelper.GetRevitUpdateLink());

            // Marking the event handled stops the hyperlink from navigating by itself after the
            // shell has been asked to open the target.
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            RunURL("mailto:support@vendor.example");

            e.Handled = true;
        }

        private void RunURL(string url)
        {
            // UseShellExecute passes the string to the shell, which opens it with the handler
            // registered for its scheme; for example, a web address opens in the default browser.
            var ps = new ProcessStartInfo(url)
            {
                UseShellExecute = true
            };
            System.Diagnostics.Process.Start(ps);
        }

        private void BtnUpdateNow_Click(object sender, RoutedEventArgs e)
        {
            RunURL("https://vendor.example/revit-plugins/");

            e.Handled = true;
        }

        private void HideEnsureUpdateOS()
        {
            // The update panel becomes visible with a small margin, and setting UpdateRow to zero
            // height hides the hint text in the first grid row.
            UpdatePanel.Visibility = Visibility.Visible;
            UpdatePanel.Margin = new Thickness(0, 3, 0, 5);
            UpdateRow.Height = new GridLength(0);
        }
    }
}
