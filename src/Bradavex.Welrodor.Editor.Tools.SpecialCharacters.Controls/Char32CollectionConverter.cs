/*
 * Converts between a text list of decimal codepoint ranges and a Char32Collection. Reading splits
 * the text on commas and spaces and hands each piece to Char32Range.Parse. Writing merges
 * consecutive codepoints of any Char32 sequence into ranges and joins them with commas. A null
 * value passes through as null in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    internal class Char32CollectionConverter : TypeConverter
    {
        /// <summary>
        /// The comma comes first because ConvertTo joins its output with it, so written text reads
        /// back through the same split.
        /// </summary>
        private static readonly char[] RangeDelimiters = { ',', ' ' };
        
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
            {
                // No operation.
                return null;
            }

            string text = value as string;
            if (text != null)
            {
                return ConvertFromCore(context, culture, text);
            }

            // Any other non-null type goes to the base converter, which throws
            // NotSupportedException.
            return base.ConvertFrom(context, culture, value);
        }

        private Char32Collection ConvertFromCore(ITypeDescriptorContext context, CultureInfo culture, string text)
        {
            // Empty entries are dropped, so "65-67, 70" gives the parts "65-67" and "70", and an
            // empty or blank string gives an empty collection.
            string[] parts = text.Split(RangeDelimiters, StringSplitOptions.RemoveEmptyEntries);
            List<Char32Range> ranges = new List<Char32Range>(parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                // Format and range exceptions from Char32Range.Parse propagate. Ranges keep their
                // input order and are neither merged nor sorted.
                ranges.Add(Char32Range.Parse(parts[i]));
            }

            return new Char32Collection(ranges);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The type check runs before the null check, so a null value with a non-string
            // destination still throws.
            if (!CanConvertTo(context, destinationType))
            {
                throw new NotSupportedException("Destination type not supported.");
            }

            if (value == null)
            {
                // No operation.
                return null;
            }

            // Any Char32 sequence is accepted, including a Char32Collection, which enumerates its
            // individual codepoints.
            IEnumerable<Char32> collection = value as IEnumerable<Char32>;
            if (collection == null)
            {
                throw new ArgumentException("Invalid value type.");
            }

            return ConvertToCore(context, culture, collection);
        }

        private object ConvertToCore(ITypeDescriptorContext context, CultureInfo culture, IEnumerable<Char32> characters)
        {
            // Consecutive runs become one range and ranges are joined by a comma. Ranges are written
            // as decimal codepoints, as ConvertFrom reads them, so A, B, C, F gives "65-67,70".
            // Merge does not sort its input.
            return string.Join(RangeDelimiters[0].ToString(), Char32Collection.Merge(characters).Select(r => r.Start == r.End
                ? ((int)r.Start).ToString(CultureInfo.InvariantCulture)
                : string.Format(CultureInfo.InvariantCulture, "{0}-{1}", (int)r.Start, (int)r.End)));
        }
    }
}
