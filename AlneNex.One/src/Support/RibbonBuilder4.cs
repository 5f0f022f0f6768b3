/*
 * Creates the plug-in's push button on a ribbon panel and keeps the panel, button and theme icons
 * in static fields. AddPushButtons may run once for the Modify tab and once for another tab. The
 * tab name decides which pair of fields receives the panel and button, and which of two images the
 * button gets. The four theme bitmaps are loaded only on the first call and then reused, and each
 * call ends by applying the requested theme.
 */
namespace Support
{
    /// <summary>
    /// ساخت دکمه پلاگین در ربن و نگهداری منابع مربوط به آن.
    /// </summary>
    internal static partial class RibbonBuilder4
    {
        #region -----------------< Fields >-----------------
        /// <summary>
        /// پنل ربن پلاگین در سربرگ اختصاصی
        /// </summary>
        private static Autodesk.Revit.UI.RibbonPanel _HideInViewsRibbonPanel;
        /// <summary>
        /// دکمه پلاگین در سربرگ اختصاصی
        /// </summary>
        private static Autodesk.Revit.UI.PushButton _HideInViewsButton;

        /// <summary>
        /// دکمه پلاگین در سربرگ Modify
        /// </summary>
        private static Autodesk.Revit.UI.PushButton _ModifyButton;
        /// <summary>
        /// تصاویر مربوط به دکمه های مدیریت پلاگین. برای نسخه های روشن و تاریک در این مجموعه قرار دارند.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource _AlneNexLightIcon;
        /// <summary>
        /// تصاویر مربوط به دکمه های مدیریت پلاگین. برای نسخه های روشن و تاریک در این مجموعه قرار دارند.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource _AlneNexDarkIcon;
        /// <summary>
        /// تصاویر مربوط به دکمه های مدیریت پلاگین. برای نسخه های روشن و تاریک در این مجموعه قرار دارند.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource _HideInViewsLightIcon;
        /// <summary>
        /// تصاویر مربوط به دکمه های مدیریت پلاگین. برای نسخه های روشن و تاریک در این مجموعه قرار دارند.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource _HideInViewsDarkIcon;
        /// <summary>
        /// پنل ربن پلاگین در سربرگ Modify
        /// </summary>
        private static Autodesk.Revit.UI.RibbonPanel _ModifyRibbonPanel;
        /// <summary>
        /// نام پلاگین
        /// </summary>
        private static string _PluginName = "HideInViews";
        #endregion
        #region -----------------< Properties >-----------------
        /// <summary>
        /// پنل ربن پلاگین در سربرگ Modify
        /// </summary>
        internal static Autodesk.Revit.UI.RibbonPanel ModifyRibbonPanel { get => _ModifyRibbonPanel; private set => _ModifyRibbonPanel = value; }
        /// <summary>
        /// نام پلاگین
        /// </summary>
        internal static string PluginName { get => _PluginName; set => _PluginName = value; }
        #endregion

        #region -----------------< Methods >-----------------
        /// <summary>
        /// جایگذاری دکمه پلاگین در پنل ربن.
        /// </summary>
        /// <param name="application">نمونه برنامه Revit.</param>
        /// <param name="tabName">نام سربرگ در ربن.</param>
        /// <param name="panelName">نام پنل در ربن.</param>
        /// <param name="assemblyLocation">مسیر اسمبلی پلاگین.</param>
        /// <param name="themeIndex">شماره پوسته فعال.</param>
        public static void AddPushButtons(Autodesk.Revit.UI.UIControlledApplication application, string tabName, string panelName, string assemblyLocation, int themeIndex)
        {
            // The comparison is exact and case-sensitive, so "modify" or any other spelling takes
            // the non-Modify branch.
            bool isModifyTab = tabName == "Modify";

            // The panel comes from the given tab and panel names, and it is the panel this button
            // is added to.
            Autodesk.Revit.UI.RibbonPanel r = TidalRudder.brui(application, panelName, tabName);

            // The newline in the caption splits the label over two lines on the ribbon.
            Autodesk.Revit.UI.PushButton b = PushButtonFactory.bluw(r, "btnHideInViews", "Hide in\nViews", TypeResolver.bpoo(AssemblyResourceProvider.cqpr()), assemblyLocation);

            // Two calls of the same kind overwrite the earlier panel and button references, so
            // only the latest pair is kept for each kind of tab.
            if (isModifyTab)
            {
                ModifyRibbonPanel = r;
                _ModifyButton = b;
            }
            else
            {
                _HideInViewsRibbonPanel = r;
                _HideInViewsButton = b;
            }

            // Buttons on the Modify tab get one image, and buttons on any other tab get the other.
            ButtonImageSetter.bttr(b, isModifyTab ? SharedHolder333.bjnv(TypeResolver.bpoo(ImageLargeProvider.cvus())) : SharedHolder333.bjnv(TypeResolver.bpoo(ImageSmallProvider.cyhf())));

            // ToolTips
            b.SetContextualHelp(new Autodesk.Revit.UI.ContextualHelp(Autodesk.Revit.UI.ContextualHelpType.Url, "https://help.example/docs/hide-in-views-user-guide"));
            // The same tooltip text is used whichever tab the button sits on.
            b.ToolTip = "Hide or unhide selected elements, or all elements from their categories, across multiple Revit views.";

            // ??= assigns only while a field is still null, so a second call reuses the bitmaps
            // loaded by the first call.
            _AlneNexLightIcon ??= BitmapSourceFactory.cuqz(SingletonHolder0922.ddyh());
            _AlneNexDarkIcon ??= BitmapSourceFactory.cuqz(ThemeIconProviderTwo.dfea());

            // The same first-call-only loading applies to this pair of light and dark icons.
            _HideInViewsLightIcon ??= BitmapSourceFactory.cuqz(ThemeIconProviderThree.bkaa());
            _HideInViewsDarkIcon ??= BitmapSourceFactory.cuqz(InstanceHolder0342.bdeq());

            // Called last, once the button and every icon field are set, so the theme is applied
            // with all of them in place.
            ApplyTheme(themeIndex);
        }
        #endregion

    }
}
