/*
 * The text a definition without a shared GUID keeps in place of one (hidden text: it gives its own
 * name).
 */
namespace AlneNex.One.OneParameter
{
    internal static class TextValueHolder
    {
        internal static string Text => nameof(Text);
    }
}
