/*
 * Carries a plugin's name and logger; both stay null until set.
 */
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Models;

public class PluginInfo
{
    public PluginInfo()
    {

    }

    public string Name { get; set; }

    public ICustomLogger LoggerInstance { get; set; }

    public ICustomLogger Logger
    {
        get => LoggerInstance;
        set => LoggerInstance = value;
    }

    public string Id { get; set; }

    public string CommandId { get; set; }

    public string FeatureID { get; set; }

    public string SubFeatureID { get; set; }

    public string ProductName { get; set; }

    public string Version { get; set; }

    public string GUID { get; set; }

    public object GroupGuid { get; set; }

    public string ClassName { get; set; }

    public string CommandAssembly { get; set; }

    public PluginInfo SetName(string name)
    {
        Name = name;
        return this;
    }

    public PluginInfo SetCommandId(object commandId)
    {
        CommandId = commandId?.ToString();
        return this;
    }

    /// <summary>
    /// The name the plugin goes by: its name, else its product name, else its feature.
    /// </summary>
    public string GetPluginName() => Name ?? ProductName ?? FeatureID;

    public ICustomLogger GetLogger() => LoggerInstance;
}
