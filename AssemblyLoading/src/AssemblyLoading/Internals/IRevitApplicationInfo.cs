/*
 * Extends the application info with the host's journal file name and its executable's file
 * version.
 */
#region Namespaces

using System.Diagnostics;

#endregion

namespace AssemblyLoading.Internals
{
    internal interface IRevitApplicationInfo : IApplicationInfo
    {
        string JournalFilename { get; }
        FileVersionInfo RevitFileVersionInfo { get; }
    }
}
