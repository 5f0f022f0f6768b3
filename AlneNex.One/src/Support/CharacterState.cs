/*
 * Treats a character as whitespace when char.IsWhiteSpace accepts it or when it is a
 * no-break space, a zero-width space or a byte-order mark, which are tested one by one as literal
 * code points.
 */
using System;

namespace Support;

internal static class CharacterState
{
    [Serializable]
    internal sealed class WhitespaceCharFilters
    {
        public static Func<char, bool> IsWhitespace;

        public static readonly WhitespaceCharFilters DefaultWhitespaceCharFilters = new WhitespaceCharFilters();

        internal bool IsWhitespaceCharacter(char a)
        {
            return char.IsWhiteSpace(a) || a == '\u00A0' || a == '\u200B' || a == '\uFEFF';
        }
    }
}
