/*
 * Holds one user-composed text element as a base Char32 plus an ordered, observable list of
 * combining Char32 values. Constructing from a string or assigning Text splits the string's first
 * text element into code points. The first code point becomes the base and the rest become the
 * combining list. Reading Text joins them back together in that order.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    [ViewModel(typeof(TextElementViewModel))]
    public class TextElement
    {
        private Char32 _baseCharacter;
        private ObservableCollection<Char32> _combiningCharacters;

        public TextElement()
        {
            _combiningCharacters = new ObservableCollection<Char32>();
        }

        public TextElement(string textElement)
            : this()
        {
            Parse(textElement);
        }

        public Char32 BaseCharacter
        {
            get { return _baseCharacter; }
            set { _baseCharacter = value; }
        }

        public ObservableCollection<Char32> CombiningCharacters
        {
            get { return _combiningCharacters; }
        }

        public string Text
        {
            get
            {
                var length = _baseCharacter.Utf16Length;
                // The UTF-16 lengths are summed only to size the builder up front.
                length += _combiningCharacters.Sum(c => c.Utf16Length);

                var text = new StringBuilder(length);
                text.Append(_baseCharacter.Text);
                foreach (var combiningCharacter in _combiningCharacters)
                    text.Append(combiningCharacter);

                return text.ToString();
            }
            set
            {
                Parse(value);
            }
        }

        private void Parse(string textElement)
        {
            if (textElement == null)
                throw new ArgumentNullException("textElement");

            // Cleared before parsing, so for an empty string the marks are gone but the previous
            // base character stays.
            _combiningCharacters.Clear();

            // Only the first element counts; anything after it in the input is dropped.
            var firstElement = textElement.ToTextElements().FirstOrDefault();
            if (firstElement != null)
            {
                var first = true;
                foreach (var codepoint in firstElement.ToCodepoints())
                {
                    if (first)
                    {
                        // For an element written as e followed by U+0301, e becomes the base and
                        // U+0301 the single combining entry.
                        _baseCharacter = (Char32)codepoint;
                        first = false;
                    }
                    else
                    {
                        _combiningCharacters.Add((Char32)codepoint);
                    }
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
