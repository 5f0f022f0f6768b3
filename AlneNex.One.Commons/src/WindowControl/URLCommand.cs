/*
 * Opens a web page chosen by name. A binding sets UrlPropertyName on OpenURLCommand, and Execute
 * maps that key to an address. It then fills format placeholders from the command parameter's
 * PluginName and PluginVersion properties and hands the result to the shell. UrlHelper supplies
 * the key names through nameof, and it supplies the Tutorials and Troubleshooting addresses, which
 * must be assigned before those keys are used.
 */
using Autodesk.Revit.UI;
using AlneNex.Licensing;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace AlneNex.One.Commons.WindowControl
{
    public class OpenURLCommand : ICommand
    {
        private string _urlPropertyName;
        public bool CanExecute(object parameter) => true;

        public string UrlPropertyName
        {
            get { return _urlPropertyName; }
            set { _urlPropertyName = value; }
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            var URL = "";

            // Most keys are UrlHelper member names via nameof, while "Development" and "Update"
            // are literal strings. Only Tutorials and Troubleshooting read their UrlHelper values,
            // and any unmatched key leaves URL empty.
            switch (UrlPropertyName)
            {
                case nameof(UrlHelper.Manual):
                    URL = "https://video.example/@ProductNews";
                    break;
                case nameof(UrlHelper.Tutorials):
                    URL = UrlHelper.Tutorials;
                    break;
                case nameof(UrlHelper.WhatsNew):
                    URL = "https://vendor.example/news/";
                    break;
                case nameof(UrlHelper.Feedback):
                    URL = "https://vendor.example/contact-us/";
                    break;
                case nameof(UrlHelper.Sponsorship):
                    URL = "https://vendor.example/sponsors/";
                    break;
                case "Development":
                    URL = "https://vendor.example/custom-software-development/";
                    break;
                case nameof(UrlHelper.About):
                    URL = "https://vendor.example/";
                    break;
                case nameof(UrlHelper.Troubleshooting):
                    URL = UrlHelper.Troubleshooting;
                    break;
                case "Update":
                    // The repository name follows the licensing prefix: a prefix P yields
                    // .../P.Releases/releases/latest.
                    URL = $"https://github.com/ExampleVendor/" + Constants.licensingPrefix + ".Releases/releases/latest";
                    break;
            }
            try
            {
                // Reflection accepts any parameter object that exposes these two properties. Their
                // values replace {0} and {1} in URL, and an address without placeholders passes
                // through unchanged.
                var PluginName = parameter.GetType().GetProperty("PluginName").GetValue(parameter, null) as string;
                var PluginVersion = parameter.GetType().GetProperty("PluginVersion").GetValue(parameter, null) as string;
                URL = string.Format(URL, PluginName, PluginVersion);
            }
            catch(Exception ex)
            {
                // A null parameter or a missing property lands here. URL keeps its unformatted
                // value and is still opened below.
                TaskDialog.Show("Please set values for \"PluginName\" and \"PluginVersion\"", "AlneNex.One.Commons");
            }

            // The shell's default handler opens the address (.NET needs UseShellExecute for that).
            Process.Start(new ProcessStartInfo(URL) { UseShellExecute = true });
        }
    }

    public static class UrlHelper
    {
        public static string Manual;
        public static string Tutorials { get; set; }
        public static string Troubleshooting { get; set; }
        public static string WhatsNew;
        public static string Feedback;
        public static string Sponsorship;
        public static string CustomDevelopment;
        public static string About;
        /// <summary>
        /// Returns a fixed Revit support article address, independent of the fields above.
        /// </summary>
        public static string GetRevitUpdateLink()
        {
            return @"https://www.autodesk.com/support/technical/article/caas/tsarticles/ts/5GNFMLzu78sqh6NxXGvU1u.html";
        }
    }
}
