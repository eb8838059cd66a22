/*
 * Turns an XML attribute holding a hexadecimal codepoint into a character view model by passing
 * its text to a shared codepoint converter; conversion back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Xml;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    internal class CpAttributeConverter : IValueConverter
    {
        private static readonly CodepointConverter CodepointConverter = new CodepointConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var attribute = value as XmlAttribute;
            // A node list is accepted only when it holds exactly one node, so an empty or longer
            // list leaves attribute null and raises the exception below.
            if (value is IList<XmlNode>)
            {
                var attributes = (IList<XmlNode>) value;
                if (attributes.Count == 1)
                {
                    attribute = attributes[0] as XmlAttribute;
                }
            }

            if (attribute == null)
            {
                throw new ArgumentException("Value must be XmlAttribute.");
            }

            // For example an attribute value of 41 parses as 65; text that is not hexadecimal
            // makes the parse throw.
            return CodepointConverter.Convert(attribute.Value, typeof(Char32ViewModel), parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
