/*
 * Logs "Begin File.Method" for the caller, built from the file name without extension and the
 * member name that CallerFilePath and CallerMemberName supply, and swallows any failure.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Deployment.WindowsInstaller;

namespace AlneNex.CustomActions.Helpers
{
    public static class DebugAttacher
    {
        public static void Attach(Session session, bool attachDebugger, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            try
            {
                string methodName = Path.GetFileNameWithoutExtension(sourceFilePath) + "." + memberName;

                session.Log($"Begin {methodName}");
            }
            catch
            {
                // Ignore
            }
        }
    }
}
