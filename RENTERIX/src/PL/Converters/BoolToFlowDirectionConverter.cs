/*
 * Declares a binding converter that is also a MarkupExtension, so XAML can name it inline in a
 * binding's Converter setting without a resource entry. Convert, ConvertBack and ProvideValue each
 * return null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace RENTERIX.PL.Converters
{
    /// <summary>
    /// Конвертор LнаRнаL
    /// </summary>
    public class BoolToFlowDirectionConverter : MarkupExtension, IValueConverter 
    {
        /// <summary>
        /// Конвертор
        /// </summary>
        private static BoolToFlowDirectionConverter _instance;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// WPF calls ConvertBack only for bindings that write back to the source, such as TwoWay or
        /// OneWayToSource.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// WPF calls this when the extension appears in XAML, and its result is what the Converter
        /// setting receives.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return default(object);
        }
    }
}
