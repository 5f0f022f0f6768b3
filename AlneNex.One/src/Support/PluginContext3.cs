/*
 * Holds process-wide static state shared by the plug-in: the active UI document, plug-in name,
 * folder paths, culture, active collector, plug-in info and a logger. Each value is a plain static
 * get/set pair with no locking, so the last assignment wins for every reader. All values except
 * the logger start null and must be assigned before use. DisplayScale is computed anew on each
 * read, not stored.
 */
namespace Support
{
    /// <summary>
    /// مقادیر و منابع مشترک مورد استفاده پلاگین.
    /// </summary>
    internal static class PluginContext3
    {
        #region -----------------< Fields >-----------------
        /// <summary>
        /// سند رابط کاربری فعال.
        /// </summary>
        private static Autodesk.Revit.UI.UIDocument? _CurrentUIDocument;
        /// <summary>
        /// نام پلاگین
        /// </summary>
        private static string? _PluginName;
        /// <summary>
        /// مسیرهای پوشه‌های مورد استفاده پلاگین.
        /// </summary>
        private static FolderPaths? _CurrentFolderHandler;
        /// <summary>
        /// زبانی که توسط پلاگین استفاده می شود.
        /// </summary>
        private static System.Globalization.CultureInfo? _CurrentCulture;
        /// <summary>
        /// مقدار کالکتور فعال در پروژه.
        /// </summary>
        private static ElementCollector2? _ActiveCollector;
        /// <summary>
        /// نمونه اطلاعات پلاگین
        /// </summary>
        private static AlneNex.One.Commons.Models.PluginInfo? _PluginInfoInstance;
        /// <summary>
        /// نمونه کنترل کننده لاگ برای ثبت لاگ ها
        /// </summary>
        private static AlneNex.One.Commons.Logs.Logger _LoggerInstance = new AlneNex.One.Commons.Logs.Logger("AlneNexOne", "OneFilter");
        #endregion
        #region -----------------< Properties >-----------------
        /// <summary>
        /// سند رابط کاربری فعال.
        /// </summary>
        internal static Autodesk.Revit.UI.UIDocument? CurrentUIDocument { get => _CurrentUIDocument; set => _CurrentUIDocument = value; }
        /// <summary>
        /// نام پلاگین
        /// </summary>
        internal static string? PluginName { get => _PluginName; set => _PluginName = value; }
        /// <summary>
        /// مسیرهای پوشه‌های مورد استفاده پلاگین
        /// </summary>
        internal static FolderPaths? CurrentFolderHandler { get => _CurrentFolderHandler; set => _CurrentFolderHandler = value; }
        /// <summary>
        /// زبانی که توسط پلاگین استفاده می شود.
        /// </summary>
        internal static System.Globalization.CultureInfo? CurrentCulture { get => _CurrentCulture; set => _CurrentCulture = value; }
        /// <summary>
        /// مقدار کالکتور فعال در پروژه
        /// </summary>
        internal static ElementCollector2? ActiveCollector { get => _ActiveCollector; set => _ActiveCollector = value; }
        /// <summary>
        /// Null until something assigns it; readers must handle that case.
        /// </summary>
        internal static AlneNex.One.Commons.Models.PluginInfo? PluginInfoInstance { get => _PluginInfoInstance; set => _PluginInfoInstance = value; }
        /// <summary>
        /// The logger is built once in the static initializer from two fixed strings, so it exists
        /// before any other value here is set. Assigning a new one replaces it for every caller.
        /// </summary>
        internal static AlneNex.One.Commons.Logs.Logger LoggerInstance { get => _LoggerInstance; set => _LoggerInstance = value; }

        /// <summary>
        /// Nothing is cached, so each read reflects whichever document the provider returns at that
        /// moment.
        /// </summary>
        internal static double DisplayScale { get => AlneNex.One.Commons.Services.RevitService.CurrentUIApplication.ActiveUIDocument.Document.ActiveView.Scale; }
        #endregion

        /// <summary>
        /// Names the running plug-in (the command's start) and gives it its folder under the
        /// add-in's per-user folders, failures there going to the logger above.
        /// </summary>
        internal static void Setup(string pluginName)
        {
            PluginName = pluginName;
            CurrentFolderHandler = new FolderPaths("AlneNexOne", pluginName, LoggerInstance);
        }
    }
}
