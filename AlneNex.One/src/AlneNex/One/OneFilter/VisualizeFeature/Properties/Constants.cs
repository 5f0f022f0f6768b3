/*
 * The colour tab's progress, message and button texts (written from their callers), whose texts
 * no file holds: each gives its own name, as Resources does.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature
{
    public static class Constants
    {
        public static class ParameterProgressWindowTitles
        {
            public static string ResetColorApplyingProgressWindowTitle => nameof(ResetColorApplyingProgressWindowTitle);
            public static string ApplyingColorText => nameof(ApplyingColorText);
        }

        public static class VisualizeMessages
        {
            public static string ColorsResetMessage => nameof(ColorsResetMessage);
            public static string ColorsAppliedMessage => nameof(ColorsAppliedMessage);
        }

        public static class VisualizeButtonMessages
        {
            public static string ResetButtonContent => nameof(ResetButtonContent);
        }
    }
}
