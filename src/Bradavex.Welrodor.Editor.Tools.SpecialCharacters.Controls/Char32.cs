using System;
using System.Globalization;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Represents a Unicode codepoint and provides methods to display and operate on it with greater comfort.
    /// </summary>
    [ViewModel(typeof(Char32ViewModel))]
    public struct Char32 : IComparable<Char32>, IEquatable<Char32>
    {
        /// <summary>
        /// The Plane 16 end codepoint.
        /// </summary>
        private const int Plane16End = 0x10FFFF;

        /// <summary>
        /// The UTF-16 (surrogate) codepoint range. Used to determine whether the codepoint is valid.
        /// </summary>
        private const int HighSurrogateStart = 0xD800, LowSurrogateEnd = 0xDFFF;

        /// <summary>
        /// The special replacement character. Inserted when the text cannot be mapped.
        /// </summary>
        public static readonly Char32 Replacement = '\uFFFD';

        /// <summary>
        /// The wrapped 32-bit codepoint.
        /// </summary>
        private readonly int _codepoint;

        /// <summary>
        /// Gets the wrapped codepoint.
        /// </summary>
        public int Codepoint
        {
            get { return _codepoint; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Char32"/> class.
        /// </summary>
        /// <param name="c">The wrapped codepoint.</param>
        public Char32(char c)
        {
            // A lone surrogate char is rejected, so the implicit conversion from char throws for
            // it.
            if (char.IsSurrogate(c))
            {
                throw new ArgumentException("Surrogate characters are not allowed.");
            }

            _codepoint = c;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Char32"/> class.
        /// </summary>
        /// <param name="codepoint">The wrapped codepoint. Invalid or surrogate characters will throw
        /// an exception.</param>
        public Char32(int codepoint)
        {
            // Accepts 0 to 0x10FFFF except D800–DFFF. default(Char32) holds codepoint 0, which is
            // inside that range.
            Validate(codepoint);
            _codepoint = codepoint;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Char32"/> class.
        /// </summary>
        /// <param name="s">The source string.</param>
        /// <param name="index">The index of the character in the string.</param>
        public Char32(string s, int index)
        {
            // A surrogate pair at index is read as one codepoint, and an unpaired surrogate makes
            // ConvertToUtf32 throw, so the result is always within the range Validate checks.
            _codepoint = char.ConvertToUtf32(s, index);
        }

        /// <summary>
        /// Gets the string representation of a single unit symbol.
        /// </summary>
        public string Text
        {
            get
            {
                // Codepoints above 0xFFFF give a two-char string.
                return char.ConvertFromUtf32(_codepoint);
            }
        }

        /// <summary>
        /// Gets the Unicode category of the codepoint.
        /// </summary>
        public UnicodeCategory Category
        {
            get
            {
                // The string overload reads a surrogate pair at index 0 as one codepoint, so
                // supplementary characters get their real category.
                return char.GetUnicodeCategory(Text, 0);
            }
        }

        /// <summary>
        /// Gets the index of the codepoint's Unicode Plane (0-16).
        /// </summary>
        public int Plane
        {
            // For example, 0x1F600 >> 16 = 1; valid codepoints give 0 to 16.
            get { return (_codepoint >> 16); }
        }

        /// <summary>
        /// Gets the UTF-16 compatible length of a codepoint. Requires more that one char if the codepoint
        /// is outside of Unicode Plane 0.
        /// </summary>
        internal int Utf16Length
        {
            get
            {
                // 2 if the the codepoint is outside of plane 0, 1 if it is.
                return 1 + Math.Sign(Plane);
            }
        }

        /// <summary>
        /// Validates that the specified codepoint is valid.
        /// </summary>
        /// <param name="codepoint">The codepoint to validate.</param>
        private static void Validate(int codepoint)
        {
            if (codepoint < 0 || codepoint > Plane16End
                || (codepoint >= HighSurrogateStart && codepoint <= LowSurrogateEnd))
            {
                throw new ArgumentOutOfRangeException("Invalid UTF-32 codepoint.");
            }
        }

        #region Equality

        /// <summary>
        /// Compares to codepoint for relative ordering.
        /// </summary>
        /// <param name="other">The codepoint to compare with.</param>
        /// <returns>A 32-bit signed integer that indicates whether this instance precedes, follows, or appears in the
        /// same position in the sort order as the specified codepoint.</returns>
        public int CompareTo(Char32 other)
        {
            // Ordering and equality use only the numeric codepoint.
            return this._codepoint.CompareTo(other._codepoint);
        }

        /// <summary>
        /// Determines whether the specified codepoint is equal to the current codepoint.
        /// </summary>
        /// <param name="other">The codepoint to compare with.</param>
        /// <returns>
        /// If the codepoint are equal, returns true; otherwise false.</returns>
        public bool Equals(Char32 other)
        {
            return this._codepoint == other._codepoint;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current codepoint.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current codepoint; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current codepoint. </param>
        public override bool Equals(object obj)
        {
            return obj is Char32 && Equals((Char32)obj);
        }

        #endregion

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Equal codepoints give equal hashes, matching Equals.
            return _codepoint.GetHashCode();
        }

        #region Specific overrides

        public override string ToString()
        {
            return Text;
        }

        #endregion

        #region Operators

        public static bool operator <(Char32 a, Char32 b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator >(Char32 a, Char32 b)
        {
            return a.CompareTo(b) > 0;
        }

        public static bool operator <=(Char32 a, Char32 b)
        {
            return a.CompareTo(b) <= 0;
        }

        public static bool operator >=(Char32 a, Char32 b)
        {
            return a.CompareTo(b) >= 0;
        }

        public static bool operator ==(Char32 a, Char32 b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Char32 a, Char32 b)
        {
            return !(a == b);
        }

        #endregion

        #region Explicit / Implicit conversion

        /// <summary>
        /// Implicit, yet it throws for a surrogate char.
        /// </summary>
        public static implicit operator Char32(char c)
        {
            return new Char32(c);
        }

        public static explicit operator Char32(int codepoint)
        {
            // Explicit because it throws for invalid codepoints.
            return new Char32(codepoint);
        }

        public static explicit operator char(Char32 c)
        {
            // Keeps only the low 16 bits above 0xFFFF, e.g. 0x1F600 becomes 0xF600.
            return (char)c._codepoint;
        }

        public static explicit operator int(Char32 c)
        {
            return c._codepoint;
        }

        #endregion
    }
}
