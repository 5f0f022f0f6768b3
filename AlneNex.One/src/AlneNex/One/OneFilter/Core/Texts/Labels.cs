/*
 * The filter tool's labels and messages (written from their callers), whose texts the code hides:
 * each gives its own name.
 */
namespace AlneNex.One.OneFilter
{
    public static class Labels
    {
        public static string BTN_SAVE => nameof(BTN_SAVE);
        public static string Equal => nameof(Equal);
        public static string NotEqual => nameof(NotEqual);
        public static string ISOLATION_WORNING => nameof(ISOLATION_WORNING);
        public static string ABTBOX_TITLE => nameof(ABTBOX_TITLE);
        public static string EM_TITLE => nameof(EM_TITLE);
        public static string ICONTINUE => nameof(ICONTINUE);
        public static string ELEMENT_TYPE_ISOLATION => nameof(ELEMENT_TYPE_ISOLATION);
        public static string EXPORT_COMPLETE => nameof(EXPORT_COMPLETE);
    }
}
