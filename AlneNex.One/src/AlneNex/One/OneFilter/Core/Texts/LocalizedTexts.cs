/*
 * The filter progress window's texts (written from their caller), whose texts the code hides: each
 * gives its own name.
 */
namespace AlneNex.One.OneFilter
{
    public static class LocalizedTexts
    {
        public static string Progress => nameof(Progress);
    }
}
