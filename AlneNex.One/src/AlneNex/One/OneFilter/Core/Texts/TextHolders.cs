/*
 * Holders of texts the filter tool's reports and rows show, whose texts the code hides: each gives
 * its own name.
 */
namespace Support
{
    internal static class Holder3874 { public static string Text => nameof(Holder3874); }

    internal static class StaticHolder249 { public static string Text => nameof(StaticHolder249); }

    internal static class LabelHolder1 { public static string Text => nameof(LabelHolder1); }

    internal static class LabelHolder2 { public static string Text => nameof(LabelHolder2); }

    internal static class LabelHolder3 { public static string Text => nameof(LabelHolder3); }

    internal static class TextValueHolder { public static string Text => nameof(TextValueHolder); }
}
