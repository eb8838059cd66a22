/*
 * Defines an inherited attached font family property, so a font set on an outer element flows down
 * to nested elements; the character selector adds itself as an owner of it.
 */
using System.Windows;
using System.Windows.Media;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    public static class CompositionProperties
    {
        /// <summary>
        /// Defaults to Times New Roman, and the Inherits flag lets children without a local value
        /// take their ancestor's value.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty =
            DependencyProperty.RegisterAttached("FontFamily", typeof(FontFamily), typeof(CompositionProperties), new FrameworkPropertyMetadata(new FontFamily("Times New Roman"), FrameworkPropertyMetadataOptions.Inherits));

        public static FontFamily GetFontFamily(DependencyObject obj)
        {
            return (FontFamily)obj.GetValue(FontFamilyProperty);
        }

        public static void SetFontFamily(DependencyObject obj, FontFamily value)
        {
            obj.SetValue(FontFamilyProperty, value);
        }
    }
}
