using System.ComponentModel;
using System.Globalization;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// A UI version of the <see cref="Char32CollectionConverter"/> which only adds conversion to and from
    /// <see cref="Char32"/> viewmodel collection. This view model collection is needed by some controls.
    /// </summary>
    internal class Char32ViewModelCollectionConverter : Char32CollectionConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Parsing and null handling are those of the base converter; the result is wrapped for
            // controls that need view models.
            Char32Collection codepoints = base.ConvertFrom(context, culture, value) as Char32Collection;
            return new Char32ViewModelCollection(codepoints);
        }
    }
}
