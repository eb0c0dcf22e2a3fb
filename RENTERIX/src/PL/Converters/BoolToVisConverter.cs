/*
 * Declares, through ValueConversion, a converter from bool to Visibility that also derives from
 * MarkupExtension, so XAML can use it inline as a binding's converter. Convert, ConvertBack and
 * ProvideValue each return null, and the private parameter check returns false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace RENTERIX.PL.Converters
{
    /// <summary>
    /// Конвертор из boolой в Visibility
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Конвертор из boolой в Visibility
        /// </summary>
        private static BoolToVisConverter _instance;

        /// <summary>
        /// Convert runs on each source-to-target update and gets the source value, the target type,
        /// the ConverterParameter from XAML and the binding culture.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Only bindings that write back to the source, such as TwoWay, call this.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Сравнение параметра
        /// </summary>
        /// <param name="parameter">параметр</param>
        /// <returns></returns>
        private static bool IsInvertParameterSet(object parameter)
        {
            // Returns false for any parameter, null included.
            return default(bool);
        }

        /// <summary>
        /// The value returned here is what XAML assigns to the binding's Converter property.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return default(object);
        }
    }
}
