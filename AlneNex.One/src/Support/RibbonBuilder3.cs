/*
 * Builds the add-in's ribbon entry. AddPusuButtons gets or creates the named panel on the given
 * tab, records it in the static currentPanel, then calls ApplyTheme with the theme index. After
 * that it adds one push button and sets its large image, translated tooltip and long description,
 * a URL help link and an availability class.
 */
using Autodesk.Revit.UI;

namespace Support;

internal partial class RibbonBuilder3
{
    /// <summary>
    /// Static, so it is shared by all instances and overwritten by each AddPusuButtons call.
    /// </summary>
    private static RibbonPanel currentPanel;

    /// <summary>
    /// Static default, so a value set through PluginName applies to every instance.
    /// </summary>
    private static string pluginName = "ParaManager";

    internal static string PluginName
    {
        get
        {
            return pluginName;
        }
        set
        {
            pluginName = value;
        }
    }

    public RibbonBuilder3()
    {
    }

    public void AddPusuButtons(UIControlledApplication application, string tabName, string panelName, string assemblyLocation, int themeIndex)
    {
        RibbonPanel ribbonPanel = RibbonPanelFactory.GetOrCreatePanel(application, tabName, panelName, true);
        currentPanel = ribbonPanel;
        ApplyTheme(themeIndex);
        PushButton item = PushButtonFactory.AddPushButton(ribbonPanel, "ParaManager", "ParaManager", TypeResolver.Resolve(IconProvider.GetIcon()), assemblyLocation);
        // The large image is set separately from the small icon that was passed when the button
        // was created.
        ButtonImageSetter.SetLargeImage(item, SharedHolder333.CreateImageSource(TypeResolver.Resolve(LargeIconProvider.GetIcon())));
        ButtonCommandBinder.SetToolTip(item, BitmapSourceFactory.Translate(CommandIdentityProvider.GetToolTipKey()));
        ButtonPropertySetter.SetLongDescription(item, BitmapSourceFactory.Translate(RevisionUpdater.GetLongDescriptionKey()));
        ButtonHelpBinder.SetContextualHelp(item, ContextualHelpFactory.Create(ContextualHelpType.Url, "https://docs.example/docs/paramanager-user-guide"));
        ButtonAvailabilityBinder.SetAvailabilityClassName(item, Singleton93.GetAvailabilityClassName());
    }
}
