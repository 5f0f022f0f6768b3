/*
 * Two extension overloads of Format with opposite roles. The one-argument form treats the receiver
 * as the argument, so "view".Format("A {0} exists.") yields "A view exists.". The two-argument
 * form treats the receiver as the pattern.
 */
namespace AlneNex.One.LanguageDictionary
{
    public static class StringExtensions
    {
        public static string Format(this string stringToFormat, string mainString)
        {
            return string.Format(mainString, stringToFormat);
        }

        public static string Format(this string mainString, string arg1, string arg2)
        {
            return string.Format(mainString, arg1, arg2);
        }
    }
}
