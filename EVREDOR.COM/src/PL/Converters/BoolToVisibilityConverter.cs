/*
 * Converts a nullable bool to a WPF Visibility for bindings and back again. The string parameter
 * "true" (any case) flips the mapping both ways, and a shared instance is exposed through Default.
 */
using System;
using System.Windows;
using System.Windows.Data;
namespace EVREDOR.COM.PL.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        private static readonly BoolToVisibilityConverter defaultInstance = new BoolToVisibilityConverter();
        public static BoolToVisibilityConverter Default
        {
            get
            {
                return BoolToVisibilityConverter.defaultInstance;
            }
        }
        
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A boxed bool or null passes this cast, and null gives a null bool?. Any other type
            // makes it throw InvalidCastException.
            bool? v = (bool?)value;
            bool invert = IsInvertParameterSet(parameter);
            // Only a true value counts as set, so null and false both map like false. For example,
            // true with no parameter gives Visible, null gives Collapsed, and true with "TRUE"
            // gives Collapsed. Hidden is never produced.
            return (invert) ? (v == true ? Visibility.Collapsed : Visibility.Visible)
               : (v == true ? Visibility.Visible : Visibility.Collapsed);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A value that is not a boxed Visibility, null included, makes this unboxing throw.
            Visibility visibility = (Visibility)value;
            bool invert = IsInvertParameterSet(parameter);
            // When inverted, both Hidden and Collapsed give true.
            if (invert)
                return visibility != Visibility.Visible;
            else
                return visibility == Visibility.Visible;
        }

        /// <summary>
        /// Only a string equal to "true", ignoring case, turns inversion on. A boxed bool true, "1"
        /// or "yes" all leave it off.
        /// </summary>
        private static bool IsInvertParameterSet(object parameter)
        {
            string invertParam = parameter as string;
            if (!String.IsNullOrEmpty(invertParam))
            {
                if (String.Equals(invertParam, "true", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
