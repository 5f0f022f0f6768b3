/*
 * Adds the push button to a ribbon panel while the add-in starts up, since it works with a
 * UIControlledApplication. AddPushButtons gets a panel for the given tab and panel names and keeps
 * the first such panel in static state. When the tab is Modify it runs one extra step on the
 * panel, then applies the theme index. Finally it creates the button, gives it an image that
 * depends on the tab, two further images, a help link and an availability binding.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Helpers;
using System.Runtime;

namespace Support
{
    internal static partial class RibbonBuilder
    {
        #region private members

        /// <summary>
        /// Set only by the first AddPushButtons call. Later calls leave the first panel in place.
        /// </summary>
        private static RibbonPanel? ribbonPanel;
        private static RibbonPanel? modifyRibbonPanel;
        private static string pluginName = "SectionBoxer";

        #endregion

        #region Properties

        internal static RibbonPanel ModifyRibbonPanel
        {
            get { return modifyRibbonPanel; }
            set { modifyRibbonPanel = value; }
        }
        internal static string PluginName
        {
            get { return pluginName; }
            set { pluginName = value; }
        }

        #endregion

        #region Public Functions
        public static void AddPushButtons(UIControlledApplication application
           , string tabName, string panelName, string assemblyLocation, int themeIndex)
        {
            // The result is used twice: once for the extra panel step and once to choose the
            // button image.
            bool isModifyTab = Support.Singleton258.IsPropertyNamed(tabName, "Modify");
            RibbonPanel panel = Support.TidalRudder.brui(application, panelName, tabName);

            if (Support.RibbonBuilder.ribbonPanel == null)
            {
                Support.RibbonBuilder.ribbonPanel = panel;
            }
            if (isModifyTab)
            {
                Support.Holder1352.bwhm(panel);
            }

            // The theme is applied before the button is created, so the image lookups that follow
            // come after it.
            aisx(themeIndex);

            // The newline splits the button text over two lines. The resolved type name and
            // assemblyLocation tell Revit which command class the button runs.
            PushButton button = Support.PushButtonFactory.bluw(panel, "btnSectionBox"
                , "Section\nBoxer"
                , Support.TypeResolver.bpoo(Support.aarc.cyhp()), assemblyLocation);

            Support.ButtonImageSetter.bttr(button, isModifyTab ? Support.SharedHolder333.bjnv(Support.TypeResolver.bpoo(Support.abkp.czmq())) : Support.SharedHolder333.bjnv(Support.TypeResolver.bpoo(ImageSmallProvider.cyhf())));
            Support.ButtonCommandBinder.bqip(button, Support.BitmapSourceFactory.cuqz(Support.gfx.bhov()));
            Support.ButtonPropertySetter.cukn(button, Support.BitmapSourceFactory.cuqz(Support.dai.batq()));
            Support.ButtonHelpBinder.cvdz(button, Support.ContextualHelpFactory.cuvf(ContextualHelpType.Url, "https://docs.example/docs/SectionBoxer-user-guide"));
            // Bound last. From then on, Revit asks that class whether to enable the button.
            Support.ButtonAvailabilityBinder.cuyr(button, Support.SingletonHolder2174.cbxw());
        }


        #endregion
    }
}
