/*
 * Turns a long byte count into Framework.FormatBytes text for display; any other value or target
 * type is handled by the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DuplicatedFilesFinder
{
    /// <summary>
    /// Shows a byte count as Framework.FormatBytes text.
    /// </summary>
    internal class FileSizeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A boxed int or any other numeric type fails the long test and takes the base path.
            if (destinationType == typeof(string) && value is long)
            {
                return Framework.FormatBytes((long)value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
