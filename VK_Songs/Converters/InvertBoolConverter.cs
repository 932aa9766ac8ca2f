/*
 * Negates a bound boolean so a control can react when a flag is false; it is meant for one-way
 * bindings.
 */
using System;
using System.Windows.Data;

namespace VK_Songs.Converters
{
    class InvertBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast unboxes value directly, so a null or non-bool value throws instead of
            // yielding a default.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
