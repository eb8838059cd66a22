/*
 * Wraps one Char32 for display, computing its text, padded variants, names and hex code from Model
 * on every read rather than caching them. Setting Codepoint replaces Model, and OnModelChanged
 * then raises a change event for every derived property so bindings reread them.
 */
using System.ComponentModel;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    public class Char32ViewModel : ViewModel<Char32>
    {
        private const string ZeroWidthNonJoiner = "\x200C";
        private const string DottedCircle = "\x25CC";
        private bool _isSelected;

        public Char32ViewModel()
            : this(new Char32())
        {
        }

        public Char32ViewModel(Char32 model)
            : base(model)
        {
        }

        /// <summary>
        /// Must stay overridden: the base version throws NotSupportedException, which would make
        /// the Codepoint setter fail.
        /// </summary>
        protected override void OnModelChanging()
        {
        }

        protected override void OnModelChanged()
        {
            OnPropertyChanged("Codepoint", "Text", "NonJoiningText", "CircleAndText", "UnicodeName", "FriendlyName", "LocalizedName", "Name", "HexadecimalCode");
        }

        public int Codepoint
        {
            get { return Model.Codepoint; }
            set { Model = (Char32)value; }
        }

        public string Text
        {
            get { return Model.Text; }
        }

        public string NonJoiningText
        {
            // Surrounds the text with zero width non-joiners so the shown character doesn't join
            // with neighbouring glyphs.
            get { return ZeroWidthNonJoiner + Text + ZeroWidthNonJoiner; }
        }

        public string CircleAndText
        {
            get { return DottedCircle + Text; }
        }

        public string UnicodeName
        {
            get { return CharacterNames.Unicode[Model]; }
        }

        public string FriendlyName
        {
            get { return CharacterNames.Friendly[Model]; }
        }

        public string LocalizedName
        {
            get { return CharacterNames.Localized[Model]; }
        }

        public string Name
        {
            // Falls back from friendly to localized to Unicode name; a code point with none of
            // them, such as 0x41, gives 0041.
            get { return FriendlyName ?? LocalizedName ?? UnicodeName ?? Codepoint.ToString("X4"); }
        }

        public string HexadecimalCode
        {
            // X4 pads to at least four digits, so 0x41 gives U+0041 and 0x1F600 gives U+1F600.
            get { return ("U+" + Model.Codepoint.ToString("X4")); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }
    }
}
