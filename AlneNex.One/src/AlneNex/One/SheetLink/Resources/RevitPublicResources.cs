/*
 * Texts of the tool's messages, status line and reports, read from RevitPublicResources.resx. Ex
 * and Localization are the names the view models read some of them under.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.SheetLink
{
    public static class RevitPublicResources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("AlneNex.One.SheetLink.RevitPublicResources", typeof(RevitPublicResources).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string SelectedParameters => ResourceManager.GetString(nameof(SelectedParameters), Culture);

        public static string TotalParameters => ResourceManager.GetString(nameof(TotalParameters), Culture);

        public static string ElementReadyExport => ResourceManager.GetString(nameof(ElementReadyExport), Culture);

        public static string ViewNotFoundDes => ResourceManager.GetString(nameof(ViewNotFoundDes), Culture);

        public static string AlneNexOne_SheetLink_ScheduleWindowModel_IsOverWriteSchIfExist => ResourceManager.GetString(nameof(AlneNexOne_SheetLink_ScheduleWindowModel_IsOverWriteSchIfExist), Culture);

        public static string ParameterNotFoundMessage => ResourceManager.GetString(nameof(ParameterNotFoundMessage), Culture);

        public static string LegacyProfileMessage => ResourceManager.GetString(nameof(LegacyProfileMessage), Culture);

        public static string ReadOnlyParameter => ResourceManager.GetString(nameof(ReadOnlyParameter), Culture);

        public static string ValueNotWritten => ResourceManager.GetString(nameof(ValueNotWritten), Culture);

        public static string ValueUpdated => ResourceManager.GetString(nameof(ValueUpdated), Culture);

        public static string NoChangesFound => ResourceManager.GetString(nameof(NoChangesFound), Culture);

        public static string ExportFinished => ResourceManager.GetString(nameof(ExportFinished), Culture);

        public static string MortaNotConnected => ResourceManager.GetString(nameof(MortaNotConnected), Culture);

        public static string MortaTableUploaded => ResourceManager.GetString(nameof(MortaTableUploaded), Culture);

        public static string MortaUploadFailed => ResourceManager.GetString(nameof(MortaUploadFailed), Culture);
    }

    public static class Ex
    {
        public static string AlneNexOne_SheetLink_ScheduleWindowModel_IsOverWriteSchIfExist => RevitPublicResources.AlneNexOne_SheetLink_ScheduleWindowModel_IsOverWriteSchIfExist;
    }

    public static class Localization
    {
        public static string ParameterNotFoundMessage => RevitPublicResources.ParameterNotFoundMessage;
    }
}
