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
}
