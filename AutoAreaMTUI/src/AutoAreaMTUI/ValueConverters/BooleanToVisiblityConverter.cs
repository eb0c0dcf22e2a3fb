/*
 * A one-way WPF value converter that turns a bool into Visibility for bindings. True becomes
 * Visible and false becomes Collapsed, not Hidden, so a false element gives up its layout space.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AutoAreaMTUI.ValueConverters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BooleanToVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // Both the value and the target type are checked. A null value, or a binding whose
            // target isn't Visibility, falls through to the exception.
            if (value is bool && targetType == typeof(Visibility))
            {
                if ((bool)value == true)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }

            throw new InvalidOperationException("Converter can only convert bool values into visible/collapased.");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Converter cannot convert collapsed/visible back into bool values.");
        }
    }
}
