using System.Collections.Generic;
using System.Globalization;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Contains methods that extend the <see cref="string"/> type and provide basic conversions that are used in
    /// the computations.
    /// </summary>
    internal static class StringExtensions
    {
        /// <summary>
        /// Converts the specified string into a sequence of codepoints. Paired surrogates are joined into a single
        /// codepoint.
        /// </summary>
        /// <param name="s">The string to convert.</param>
        /// <returns>An enumeration of codepoints.</returns>
        public static IEnumerable<int> ToCodepoints(this string s)
        {
            if (s == null)
            {
                throw new System.ArgumentNullException("s");
            }

            for (int i = 0; i < s.Length; i++)
            {
                // ConvertToUtf32 throws for an unpaired surrogate. A pair is read as one codepoint
                // and skipped as two chars: "a" followed by D83D DE00 gives 0x61 and 0x1F600.
                yield return char.ConvertToUtf32(s, i);
                if (char.IsSurrogatePair(s, i))
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Splits the specified string into text elements.
        /// </summary>
        /// <param name="s">The text to split.</param>
        /// <returns>A sequence of individual text elements within the specified string.</returns>
        public static IEnumerable<string> ToTextElements(this string s)
        {
            // A text element keeps a base character together with its combining marks, e.g. "D"
            // followed by U+0336 is one element of two chars.
            TextElementEnumerator elementEnumerator = StringInfo.GetTextElementEnumerator(s);
            while (elementEnumerator.MoveNext())
            {
                yield return (string)elementEnumerator.Current;
            }
        }
    }
}
