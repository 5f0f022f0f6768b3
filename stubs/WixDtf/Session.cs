// Stand-in for the Windows Installer host (WiX DTF): the installer session a custom action is given.
// Properties live in memory; as with Windows Installer, a property never set reads as an empty string.
// Log lines are kept in order, in place of the installer's log file.
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class Session
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public List<string> LogLines { get; } = new List<string>();

        public string this[string property]
        {
            get { return properties.TryGetValue(property, out var value) ? value : string.Empty; }
            set { properties[property] = value ?? string.Empty; }
        }

        public void Log(string msg)
        {
            LogLines.Add(msg);
        }
    }
}
