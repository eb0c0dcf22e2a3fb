/*
 * Declares, through ValueConversion, a converter from string to the Codicons kind of the MahApps
 * icon pack, usable inline in XAML because it derives from MarkupExtension. It keeps a static
 * instance built when the class initializes and exposes a static Default property. Default,
 * Convert, ConvertBack and ProvideValue each return null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using MahApps.Metro.IconPacks;

namespace RENTERIX.PL.Converters
{
    /// <summary>
    /// Конвертор иконок
    /// </summary>
    [ValueConversion(typeof(string), typeof(PackIconCodiconsKind))]
    public class IconPackConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Конвертор иконок
        /// </summary>
        private static IconPackConverter _instance;
        /// <summary>
        /// Built once when the class is first used; readonly, so this reference never changes after
        /// that.
        /// </summary>
        private static readonly IconPackConverter defaultInstance = new IconPackConverter();
/// <summary>
/// Конвертор
/// </summary>
        public static IconPackConverter Default
        {
            get
            {
                return default(IconPackConverter);
            }
        }

        /// <summary>
        /// Gets the bound source value together with the target type, the ConverterParameter and
        /// the binding culture.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Called only for bindings that write the target value back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Its result is what XAML assigns as the binding's converter.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return default(object);
        }
    }
}
