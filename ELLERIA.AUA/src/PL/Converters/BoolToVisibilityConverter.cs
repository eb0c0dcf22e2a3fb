/*
 * Converts a bool binding into a WPF Visibility, and back. A converter parameter of "Invert" flips
 * the result. False, null or non-bool input gives Hidden, so the element keeps its layout space
 * instead of collapsing.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace ELLERIA.AUA.PL.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        public static BoolToVisibilityConverter Default {
            get {
                return new BoolToVisibilityConverter();
            }
        }
        private static readonly BoolToVisibilityConverter defaultInstance = new BoolToVisibilityConverter();
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the exact, case-sensitive string "Invert" flips the result; any other parameter
            // is ignored.
            var invert = IsInvertParameterSet(parameter);

            if (value is bool && (bool)value)
                return invert ? Visibility.Hidden : Visibility.Visible;
            else
                return invert ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var invert = IsInvertParameterSet(parameter);

            // Collapsed is handled like Hidden: it gives false, or true when inverted.
            if (value is Visibility) {
                if (invert)
                    return (Visibility)value != Visibility.Visible;
                else
                    return (Visibility)value == Visibility.Visible;
            }

            // Input that is not a Visibility gives false whether or not invert is set.
            return false;
        }

        private static bool IsInvertParameterSet(object parameter)
        {
            return parameter is string
                && ((string)parameter).Equals("Invert");
        }
    }
}
