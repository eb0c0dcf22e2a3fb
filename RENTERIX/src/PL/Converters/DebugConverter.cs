/*
 * Provides a value converter that is also a markup extension, so a binding can name it inline in
 * XAML. Convert, ConvertBack and ProvideValue each return null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace RENTERIX.PL.Converters
{
    public class DebugConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Конвертор отладки
        /// </summary>
        private static DebugConverter _instance;

        /// <summary>
        /// Receives the source value, the target type, the ConverterParameter and the binding
        /// culture on every source-to-target update.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Reached only for bindings that push values back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// XAML calls this when it meets the extension; its result becomes the binding's converter.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return default(object);
        }
    }
}
