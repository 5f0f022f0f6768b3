/*
 * Texts of the sheet manager's and view manager's actions, messages and profiles, read from
 * Resources.resx; the nested classes group the texts of one kind.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.SheetGen
{
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("AlneNex.One.SheetGen.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string ConfirmationDeleteMessage => ResourceManager.GetString("ConfirmationDeleteMessage", Culture);

        internal static string CustomProfile => ResourceManager.GetString("CustomProfile", Culture);

        internal static string DefaultProfileName => ResourceManager.GetString("DefaultProfileName", Culture);

        internal static string ErrorOnSavingFile => ResourceManager.GetString("ErrorOnSavingFile", Culture);

        internal static string ErrorOnSerializing => ResourceManager.GetString("ErrorOnSerializing", Culture);

        internal static string ImportProfileFailed => ResourceManager.GetString("ImportProfileFailed", Culture);

        internal static string NoViewSelectedWarning => ResourceManager.GetString("NoViewSelectedWarning", Culture);

        internal static string NoneSheetSetProperty => ResourceManager.GetString("NoneSheetSetProperty", Culture);

        internal static string ProfileWithNameAlreadyExists => ResourceManager.GetString("ProfileWithNameAlreadyExists", Culture);

        internal static string SaveAs => ResourceManager.GetString("SaveAs", Culture);

        internal static string UpdateSelectedProfile => ResourceManager.GetString("UpdateSelectedProfile", Culture);

        internal static string Warning_NoViewIsSelected => ResourceManager.GetString("Warning_NoViewIsSelected", Culture);

        internal static class StringsCommon
        {
            internal static string All => ResourceManager.GetString("StringsCommon.All", Culture);

            internal static string AllTypes => ResourceManager.GetString("StringsCommon.AllTypes", Culture);

            internal static string DeleteView => ResourceManager.GetString("StringsCommon.DeleteView", Culture);

            internal static string DeleteViews => ResourceManager.GetString("StringsCommon.DeleteViews", Culture);

            internal static string DeleteWarning => ResourceManager.GetString("StringsCommon.DeleteWarning", Culture);

            internal static string DuplicateAslink => ResourceManager.GetString("StringsCommon.DuplicateAslink", Culture);

            internal static string DuplicateTemplate => ResourceManager.GetString("StringsCommon.DuplicateTemplate", Culture);

            internal static string DuplicateView => ResourceManager.GetString("StringsCommon.DuplicateView", Culture);

            internal static string DuplicateWithDetailing => ResourceManager.GetString("StringsCommon.DuplicateWithDetailing", Culture);

            internal static string ExportBtn => ResourceManager.GetString("StringsCommon.ExportBtn", Culture);

            internal static string HeaderViewId => ResourceManager.GetString("StringsCommon.HeaderViewId", Culture);

            internal static string HeaderViewName => ResourceManager.GetString("StringsCommon.HeaderViewName", Culture);

            internal static string HeaderViewType => ResourceManager.GetString("StringsCommon.HeaderViewType", Culture);

            internal static string ImportBtn => ResourceManager.GetString("StringsCommon.ImportBtn", Culture);

            internal static string ItemsCountStatus => ResourceManager.GetString("StringsCommon.ItemsCountStatus", Culture);

            internal static string NoViewSelected => ResourceManager.GetString("StringsCommon.NoViewSelected", Culture);

            internal static string NoViewSheetSetsWarning => ResourceManager.GetString("StringsCommon.NoViewSheetSetsWarning", Culture);

            internal static string OpenManyViewsWarning => ResourceManager.GetString("StringsCommon.OpenManyViewsWarning", Culture);

            internal static string PrintManagerOccupied => ResourceManager.GetString("StringsCommon.PrintManagerOccupied", Culture);

            internal static string ReLoadNames => ResourceManager.GetString("StringsCommon.ReLoadNames", Culture);

            internal static string ReloadTemplates => ResourceManager.GetString("StringsCommon.ReloadTemplates", Culture);

            internal static string TrashTemplate => ResourceManager.GetString("StringsCommon.TrashTemplate", Culture);

            internal static string TrashView => ResourceManager.GetString("StringsCommon.TrashView", Culture);

            internal static string TrashViewWarning => ResourceManager.GetString("StringsCommon.TrashViewWarning", Culture);

            internal static string Warning_NoViewIsSelected => ResourceManager.GetString("StringsCommon.Warning_NoViewIsSelected", Culture);
        }

        internal static class ViewSets
        {
            internal static string None => ResourceManager.GetString("ViewSets.None", Culture);

            internal static string PerView => ResourceManager.GetString("ViewSets.PerView", Culture);

            internal static string Multiple => ResourceManager.GetString("ViewSets.Multiple", Culture);
        }

        internal static class Enums
        {
            internal static class ViewSets
            {
                internal static string New => ResourceManager.GetString("Enums.ViewSets.New", Culture);

                internal static string AddToSet => ResourceManager.GetString("Enums.ViewSets.AddToSet", Culture);
            }
        }
    }
}
