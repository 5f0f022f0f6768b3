/*
 * Reads and writes one fixed HKLM subkey in the 32-bit registry view: SetVersion creates the
 * subkey and stores the Version string, and RemoveVersionKey deletes the subkey with its children.
 */
using Microsoft.Win32;

namespace AlneNex.CustomActions.Printers;

internal static class Pdf24Registry
{
    private const string SubKeyPath = @"SOFTWARE\AlneNex, LDA\Pdf24";
    private const RegistryHive Hive  = RegistryHive.LocalMachine;
    private const RegistryView View  = RegistryView.Registry32;

    /// <summary>
    /// Overwrites any earlier Version value, so a run that found no version stores an empty string.
    /// </summary>
    public static void SetVersion(string version)
    {
        // write explicitly to the 32-bit hive
        using var baseKey = RegistryKey.OpenBaseKey(Hive, View);
        // create (or open) our subkey with write access
        using var sub      = baseKey.CreateSubKey(SubKeyPath, writable: true);
        // write a REG_SZ value
        sub.SetValue("Version", version, RegistryValueKind.String);
    }

    public static void RemoveVersionKey()
    {
        using var baseKey = RegistryKey.OpenBaseKey(Hive, View);
        // Passing false for throwOnMissingSubKey makes removal a no-op when the key was never
        // written.
        baseKey.DeleteSubKeyTree(SubKeyPath, throwOnMissingSubKey: false);
    }
}
