/*
 * Provides a binding converter that is also a markup extension, so XAML can name it inline in a
 * Converter setting. Convert, ConvertBack and ProvideValue each return null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace RENTERIX.PL.Converters
{
    public class WidthConvetrer : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Конвертор ширины
        /// </summary>
        private static WidthConvetrer _instance;

        /// <summary>
        /// Called on each source-to-target update with the value, target type, parameter and
        /// culture.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Reached only for bindings that write back to their source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// The result becomes the binding's converter when XAML uses this extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return default(object);
        }
    }
}
