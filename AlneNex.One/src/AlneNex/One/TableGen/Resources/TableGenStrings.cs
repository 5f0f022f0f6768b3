/*
 * Texts of the tool that the shared dictionaries do not hold, read from TableGenStrings.resx.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.Internationalized
{
    public static class TableGenStrings
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("AlneNex.One.Internationalized.TableGenStrings", typeof(TableGenStrings).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string Page_field_must_be_supplied => ResourceManager.GetString(nameof(Page_field_must_be_supplied), Culture);

        public static string Spreadsheet_scale_must_be_supplied => ResourceManager.GetString(nameof(Spreadsheet_scale_must_be_supplied), Culture);

        public static string Spreadsheet_scale_is_invalid => ResourceManager.GetString(nameof(Spreadsheet_scale_is_invalid), Culture);

        public static string ErrorFontSizeMustBeNumeric => ResourceManager.GetString(nameof(ErrorFontSizeMustBeNumeric), Culture);

        public static string ErrorFontSizeCanNotBeNegative => ResourceManager.GetString(nameof(ErrorFontSizeCanNotBeNegative), Culture);

        public static string ErrorFontSizeCanNotBeZero => ResourceManager.GetString(nameof(ErrorFontSizeCanNotBeZero), Culture);

        public static string NumberOfCopiesExceeded => ResourceManager.GetString(nameof(NumberOfCopiesExceeded), Culture);

        public static string NoDraftingViewType => ResourceManager.GetString(nameof(NoDraftingViewType), Culture);

        public static string NoLegendToCopy => ResourceManager.GetString(nameof(NoLegendToCopy), Culture);

        public static string NoTextNoteType => ResourceManager.GetString(nameof(NoTextNoteType), Culture);

        public static string StyleTypeText => ResourceManager.GetString(nameof(StyleTypeText), Culture);

        public static string StyleTypeLine => ResourceManager.GetString(nameof(StyleTypeLine), Culture);

        public static string StyleCreated => ResourceManager.GetString(nameof(StyleCreated), Culture);

        public static string Tables => ResourceManager.GetString(nameof(Tables), Culture);

        public static string Apply => ResourceManager.GetString(nameof(Apply), Culture);

        public static string Add => ResourceManager.GetString(nameof(Add), Culture);

        public static string Browse => ResourceManager.GetString(nameof(Browse), Culture);

        public static string Cancel => ResourceManager.GetString(nameof(Cancel), Culture);
    }
}
