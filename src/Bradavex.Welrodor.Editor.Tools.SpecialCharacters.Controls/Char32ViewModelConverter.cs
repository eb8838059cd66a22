using System;
using System.Globalization;
using System.Windows.Data;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Wraps a <see cref="Char32"/> into a <see cref="Char32ViewModel"/> and back.
    /// </summary>
    class Char32ViewModelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Value must be a Char32; anything else fails on the cast.
            var c = (Char32) value;
            return new Char32ViewModel(c);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var vm = (Char32ViewModel) value;
            return vm.Model;
        }
    }

    /// <summary>
    /// Converts a string with a hexadecimal codepoint number to a string, an int, a <see cref="Char32"/> or a <see cref="Char32ViewModel"/>, depending on the target type.
    /// </summary>
    class CodepointConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var codepoint = value as string;
            // Hex digits only, without a "0x" prefix or surrounding whitespace: "20AC" gives 8364.
            // Null or non-hex input throws here.
            var charCodepoint = Int32.Parse(codepoint, NumberStyles.AllowHexSpecifier);

            if (targetType == typeof(string))
            {
                // Throws for surrogate codepoints or values above 10FFFF.
                return Char.ConvertFromUtf32(charCodepoint);
            }
            if (targetType == typeof(int))
            {
                return charCodepoint;
            }
            if (targetType == typeof(Char32))
            {
                return new Char32(charCodepoint);
            }
            if (targetType == typeof(Char32ViewModel))
            {
                return new Char32ViewModel(new Char32(charCodepoint));
            }

            // Any other target type throws, including object.
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
