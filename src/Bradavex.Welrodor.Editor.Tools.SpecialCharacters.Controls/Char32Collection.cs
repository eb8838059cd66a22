using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Represents a collection of codepoints.
    /// </summary>
    internal class Char32Collection : IEnumerable<Char32>, IEnumerable<Char32Range>
    {
        /// <summary>
        /// The ranges that represent the collection.
        /// </summary>
        private List<Char32Range> _ranges;

        /// <summary>
        /// Initializes a new instance of the <see cref="Char32Collection"/> class.
        /// </summary>
        public Char32Collection()
        {
            _ranges = new List<Char32Range>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Char32Collection"/> class.
        /// </summary>
        /// <param name="characters">The characters to add to the collection.</param>
        public Char32Collection(IEnumerable<Char32> characters) : this(Merge(characters)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Char32Collection"/> class.
        /// </summary>
        /// <param name="ranges">The ranges to add to the collection.</param>
        public Char32Collection(IEnumerable<Char32Range> ranges)
        {
            // Ranges are kept as given: not sorted, merged or deduplicated. Overlapping ranges
            // produce the same codepoint twice and count twice in Char32Count.
            _ranges = new List<Char32Range>(ranges);
        }

        /// <summary>
        /// Returns an enumerator that iterates though all the individual codepoints in the collection.
        /// </summary>
        /// <returns>An enumerator that can be cycled for codepoints in the collection.</returns>
        public IEnumerator<Char32> GetEnumerator()
        {
            // Codepoints are produced lazily, range by range in stored order, so a range of a
            // thousand codepoints is never stored as a thousand values.
            foreach (Char32Range range in _ranges)
            {
                for (int i = range.Start.Codepoint; i <= range.End.Codepoint; i++)
                {
                    yield return new Char32(i);
                }
            }
        }

        #region Implementation of IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator<Char32Range> IEnumerable<Char32Range>.GetEnumerator()
        {
            return _ranges.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Adds a char32 to the collection.
        /// </summary>
        /// <param name="character">The character to add.</param>
        public void Add(Char32 character)
        {
            // A single character is stored as a range of length one. Adds are not merged, so
            // adding 'A' and then 'B' gives RangeCount 2.
            _ranges.Add(new Char32Range(character, character));
        }

        /// <summary>
        /// Adds a char32 range to the collection.
        /// </summary>
        /// <param name="range">The range to add.</param>
        public void Add(Char32Range range)
        {
            _ranges.Add(range);
        }

        /// <summary>
        /// Gets the number of ranges contained in the collection.
        /// </summary>
        public int RangeCount
        {
            get { return _ranges.Count; }
        }

        /// <summary>
        /// Gets the number of codepoints contained in the collection.
        /// </summary>
        public int Char32Count
        {
            get
            {
                // For example, ranges [65–70] and [80] give 6 + 1 = 7.
                return Enumerable.Sum(_ranges, r => r.Length);
            }
        }

        /// <summary>
        /// Merges characters into ranges.
        /// </summary>
        /// <param name="characters">The characters to merge.</param>
        /// <returns>An enumeration of ranges containing characters.</returns>
        internal static IEnumerable<Char32Range> Merge(IEnumerable<Char32> characters)
        {
            // Value that is being ranged independent of missing codepoints.
            Char32? start = null;
            // Only ascending runs with a step of one merge: 1, 2, 3, 5, 6 gives [1–3] and [5–6].
            // Input is not sorted, so 3, 1, 2 gives [3] and [1–2]; a repeated value, as in 5, 5,
            // gives [5] and [5]. Empty input yields nothing.
            Char32? last = null;
            
            // No codepoint is expected before the first value.
            int? next = null;

            // Since the input enumeration isn't collected, we will always need to read one value
            // in advance to see if the previous value needs to merge with it.
            foreach (Char32 character in characters)
            {
                // next is null only before the first value, so the first element always falls
                // through to the start branch.
                if (next.HasValue && character.Codepoint == next.Value)
                {
                    // Update the value that determines range end.
                    last = character;
                    // Update the next expected character.
                    next = character.Codepoint + 1;
                    continue;
                }

                if (!start.HasValue)
                {
                    // This is the first value that will be ranged.
                    start = last = character;
                    // Update the next expected character.
                    next = character.Codepoint + 1;
                    continue;
                }

                // There is a missing codepoint; create last range.
                yield return new Char32Range(start.Value, last.Value);

                // Start a new range with the current character.
                start = last = character;
                next = character.Codepoint + 1;
            }

            // The last run is emitted only after the input is exhausted.
            if (start.HasValue)
            {
                // There is an open range, create it.
                yield return new Char32Range(start.Value, last.Value);
            }
        }
    }
}
