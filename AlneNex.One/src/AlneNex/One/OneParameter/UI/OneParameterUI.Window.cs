/*
 * The window steps OneParameterUI's constructor and licence hook call (written from them): where
 * the window opens, the plugin it belongs to, and the black-out of a window without a licence.
 */
using System.Windows;
using Support;

namespace AlneNex.One.OneParameter.UI;

public partial class OneParameterUI
{
    /// <summary>
    /// Opens the window in the middle of the screen.
    /// </summary>
    private void SetWindowPosition()
    {
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
    }

    /// <summary>
    /// Names the plugin the window belongs to and gives it the tool's logger.
    /// </summary>
    private void InitializeViewModel(Window window, string pluginName)
    {
        PluginName = pluginName;
        LoggerInstance = PluginContext2.LoggerInstance;
    }

    /// <summary>
    /// Without a licence the window stays visible but none of its controls can be used.
    /// </summary>
    private void BlackOut()
    {
        IsEnabled = false;
    }
}
