/*
 * Fixed values of the sheet manager's commands: the plugin's id and name for the licence check
 * and the usage tracker, and the severity of the failure messages the commands delete.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen.Services;

public static class PluginConstants
{
    public const string PluginId = "SheetGen";
    public const string PluginName = "SheetGen";
}

public static class ExtractingServiceConstants
{
    public const FailureSeverity WarningFailureMessageSeverity = FailureSeverity.Warning;
}
