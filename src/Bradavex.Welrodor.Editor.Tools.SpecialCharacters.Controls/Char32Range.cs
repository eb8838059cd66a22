using System;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Contains a range of codepoints.
    /// </summary>
    internal struct Char32Range
    {
        /// <summary>
        /// The range joiners.
        /// </summary>
        private static readonly char[] RangeJoiner = { '—', '-', '–' };

        /// <summary>
        /// The UC-16 (surrogate) range start & end.
        /// </summary>
        private const uint FirstSurrogate = 0xD800, LastSurrogate = 0xDFFF;

        /// <summary>
        /// The range starting point.
        /// </summary>
        private Char32 _start;

        /// <summary>
        /// The range end point.
        /// </summary>
        private Char32 _end;

        /// <summary>
        /// Initializes a new instance of the <see cref="Char32Range"/> class.
        /// </summary>
        /// <param name="start">The range starting character.</param>
        /// <param name="end">The range ending character.</param>
        public Char32Range(Char32 start, Char32 end)
        {
            // A single-codepoint range has equal ends; reversed ends are rejected, so Length is
            // always at least 1.
            if (start > end)
            {
                throw new ArgumentException("The first value cannot be larger than the last value.");
            }

            _start = start;
            _end = end;
        }

        /// <summary>
        /// Gets the raneg starting character.
        /// </summary>
        public Char32 Start
        {
            get { return _start; }
        }

        /// <summary>
        /// Gets the raneg ending character.
        /// </summary>
        public Char32 End
        {
            get { return _end; }
        }

        /// <summary>
        /// Gets the length of the range.
        /// </summary>
        public int Length
        {
            get
            {
                // For example, 0x41 to 0x43 gives 0x43 - 0x41 + 1 = 3.
                return (int)_end - (int)_start + 1;
            }
        }

        #region Specific overrides

        /// <summary>
        /// Returns a string representation of the specified object.
        /// </summary>
        /// <returns>
        /// A string representation of the specified object.</returns>
        public override string ToString()
        {
            if (_start == _end)
            {
                return _start.ToString();
            }

            // The characters themselves are printed, joined by the em dash, e.g. "A—Z", not their
            // numbers.
            return string.Format("{0}{1}{2}", _start, RangeJoiner[0], _end);
        }

        #endregion

        /// <summary>
        /// Parses the specified string as a range of characters. If only single character if found (it must not
        /// contain any joiners), it is used as both Start and End properties. If a joiner is found, the first value
        /// becomes the beginning of the range and second value becomes the end of the range. Note that if there are
        /// multiple joiners, only the first one is recognized and the second one is considered a part of the range.
        /// </summary>
        /// <param name="s">The string to parse.</param>
        /// <returns>A char32 range parsed from the specified string.</returns>
        public static Char32Range Parse(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            // All three dash variants are joiners. "65-90" gives 65 to 90 and "65" gives a
            // one-codepoint range. A second joiner gives three parts and a FormatException; an
            // empty side such as "65-" fails in uint.Parse.
            string[] parts = s.Split(RangeJoiner);
            if (parts.Length < 1 || parts.Length > 2)
            {
                throw new FormatException("Unexpected value count.");
            }

            uint start = uint.Parse(parts[0]);
            uint end = start;
            if (parts.Length > 1)
            {
                end = uint.Parse(parts[1]);
            }

            // Guards the casts to int below. Values above 0x10FFFF that still fit in an int pass
            // here and are rejected by the Char32 constructor.
            if (start > int.MaxValue || end > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("s", "Value out of valid range.");
            }
            
            // Any overlap with D800–DFFF rejects the whole range, e.g. 55000–56000.
            if (ContainsSurrogate(start, end))
            {
                throw new ArgumentOutOfRangeException("s", "Surrogate characters are not allowed.");
            }

            return new Char32Range((Char32)(int)start, (Char32)(int)end);
        }

        /// <summary>
        /// Checks if a specified range contains surrogate characters.
        /// </summary>
        /// <param name="start">The range start.</param>
        /// <param name="end">The range end.</param>
        /// <returns>A value indicating whether the specified range overlaps the surrogates.</returns>
        private static bool ContainsSurrogate(uint start, uint end)
        {
            // The first two checks catch ranges that reach into either end of the surrogate block;
            // the third catches ranges lying wholly inside it.
            if (start <= FirstSurrogate && end >= FirstSurrogate)
            {
                // Range overlaps the first surrogate.
                return true;
            }

            if (start <= LastSurrogate && end >= LastSurrogate)
            {
                // Ranges overlaps the last surrogate.
                return true;
            }

            if (start >= FirstSurrogate && end <= LastSurrogate)
            {
                // Range is a subset of surrogate range.
                return true;
            }

            return false;
        }
    }
}
