/*
 * The counter step for a start value that is not a whole number. A trailing number counts on in
 * its own width ("A-09" plus 2 gives "A-11"), a value of letters counts on like spreadsheet
 * columns ("A" plus 2 gives "C", "Z" plus 1 gives "AA", keeping lower case), and any other text
 * gets the counter appended.
 */
using System.Linq;

namespace Support;

internal static partial class SequenceNumberFormatter
{
    public static string GetTextSequenceNumber(string value, long counter)
    {
        value ??= string.Empty;
        var digits = new string(value.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
        if (digits.Length > 0 && long.TryParse(digits, out var trailing))
        {
            return value.Substring(0, value.Length - digits.Length) + (trailing + counter).ToString("D" + digits.Length);
        }

        if (value.Length > 0 && value.All(char.IsLetter) && value.All(c => c < 128))
        {
            var lower = char.IsLower(value[0]);
            long index = 0;
            foreach (var c in value.ToUpperInvariant()) index = index * 26 + (c - 'A' + 1);
            index += counter;
            var text = string.Empty;
            for (; index > 0; index = (index - 1) / 26) text = (char)('A' + (index - 1) % 26) + text;
            return lower ? text.ToLowerInvariant() : text;
        }

        return value + counter;
    }
}
