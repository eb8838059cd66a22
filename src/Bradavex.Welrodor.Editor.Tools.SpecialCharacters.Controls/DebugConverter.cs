/*
 * Returns each value unchanged in both directions, so placing it in a binding leaves the bound
 * data as it was.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    class DebugConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
