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
        /// Turns a bool into a Visibility value for the element.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value is true;
            if (IsInvertParameterSet(parameter))
            {
                visible = !visible;
            }

            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Part of IValueConverter; WPF calls it only for two-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value is Visibility.Visible;
            return IsInvertParameterSet(parameter) ? !visible : visible;
        }

        /// <summary>
        /// Сравнение параметра
        /// </summary>
        /// <param name="parameter">параметр</param>
        /// <returns></returns>
        private static bool IsInvertParameterSet(object parameter)
        {
            return string.Equals(parameter as string, "Invert", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lets XAML use the converter as a markup extension, without declaring it as a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ??= new BoolToVisConverter();
        }
    }
}
