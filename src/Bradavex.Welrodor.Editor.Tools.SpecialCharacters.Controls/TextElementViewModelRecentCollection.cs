using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Contains a collection of recent text element view models. The collection also provides methods for
    /// accessing recently inserted text elements from persisted settings.
    /// </summary>
    internal class TextElementViewModelRecentCollection : ObservableCollection<TextElementViewModel>
    {
        private const int DefaultCapacity = 100;

        /// <summary>
        /// The maximum recent text element collection capacity.
        /// </summary>
        private int _maximumCapacity;

        public TextElementViewModelRecentCollection()
            : this(null, DefaultCapacity)
        {
        }

        public TextElementViewModelRecentCollection(int maximumCapacity)
            : this(null, maximumCapacity)
        {
        }

        public TextElementViewModelRecentCollection(StringCollection textElements)
            : this(textElements, DefaultCapacity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextElementViewModelRecentCollection"/> class
        /// from the specified string collection and maximum capacity.
        /// </summary>
        /// <param name="textElements">A string collection tha tcontains the recently inserted text elements.</param>
        public TextElementViewModelRecentCollection(StringCollection textElements, int maximumCapacity)
        {
            // Zero is accepted and gives a collection that always stays empty.
            if (maximumCapacity < 0)
            {
                throw new ArgumentOutOfRangeException("maximumCapacity");
            }

            _maximumCapacity = maximumCapacity;
            Load(textElements);
        }

        /// <summary>
        /// Loads the state of the collection from the specified string collection.
        /// </summary>
        /// <param name="collection">Contains the recently inserted text elements.</param>
        private void Load(StringCollection collection)
        {
            if (collection == null || collection.Count < 1)
            {
                return;
            }

            // Persisted order is kept and the first occurrence wins, e.g. capacity 2 with "a",
            // "b", "a", "c" loads a, b. Duplicates here are exact ordinal matches, not the FormD
            // comparison used by Add.
            HashSet<string> distinctValues = new HashSet<string>(StringComparer.Ordinal);
            foreach (string s in collection)
            {
                if (!distinctValues.Contains(s))
                {
                    if (distinctValues.Count >= _maximumCapacity)
                    {
                        // Stop loading if we reached the capacity.
                        break;
                    }

                    distinctValues.Add(s);
                    TextElement element = new TextElement(s);
                    Add(new TextElementViewModel(element));
                }
            }
        }

        /// <summary>
        /// Adds a <see cref="TextElement"/> to the head of the collection. Unlike
        /// <see cref="ObservableCollection{T}.Add(T)"/> method, if the element already exists in the collection,
        /// it is moved to the head, but not added. Duplicate comparison is done by comparing Unicode FormD (canonical
        /// decomposition) normal forms of the strings. For example, Đ and D̶ (D with combining long stroke overlay, U+0337)
        /// are considered the same, while Đ decomposed into 'LATIN CAPITAL LETTER D' and 'COMBINING OVERLAY CHARACTER', is
        /// not.
        /// </summary>
        /// <param name="element">The element to be inserted.</param>
        public new void Add(TextElement element)
        {
            // An element whose FormD form matches an existing entry is moved to the head and the
            // count is unchanged. A new element goes to the head and, once the count passes the
            // capacity, the last (oldest) entry is dropped: 100 entries plus one new gives 101,
            // then 100 again.
            string normalized = element.Text.Normalize(NormalizationForm.FormD);
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Text.Normalize(NormalizationForm.FormD) == normalized)
                {
                    Move(i, 0);
                    return;
                }
            }

            Insert(0, new TextElementViewModel(element));
            // With capacity 0 the element just inserted is removed again at once.
            if (Count > _maximumCapacity)
            {
                RemoveAt(Count - 1);
            }
        }

        /// <summary>
        /// Creates a new string collection with the collection elements.
        /// </summary>
        /// <returns>A string collection that can be saved in settings.</returns>
        public StringCollection ToStringCollection()
        {
            // The head comes first, so a collection loaded from this output lists the most recent
            // element first again.
            StringCollection sc = new StringCollection();
            foreach (TextElementViewModel model in this)
            {
                sc.Add(model.Text);
            }

            return sc;
        }
    }
}
