/*
 * Static defaults shared by the add-in, including the template text that ImportWindow compares
 * with the saved path to decide whether its options start disabled.
 */
namespace Support
{
    internal static class DefaultSettings
    {
        public static double Factor;
        public static int Count;
        public static double Scale;
        public static int Step;
        public static double Margin;
        public static int Limit;
        public static string DefaultFolder;
        private static string defaultFamilyTemplateText = "";

        internal static string DEFAULTFAMILYTEMPLATETEXT
        {
            get => defaultFamilyTemplateText;
            set => defaultFamilyTemplateText = value;
        }
    }
}
