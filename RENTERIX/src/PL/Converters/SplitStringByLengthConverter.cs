using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using RENTERIX.PL.Common;

namespace RENTERIX.PL.Converters
{
    /// <summary>
    /// Разделение строки по длине
    /// </summary>
    public class SplitStringByLengthConverter : IValueConverter
    {
        /// <summary>
        /// Breaks the bound text into lines, using the helper below.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Part of IValueConverter; WPF calls it only for two-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(object);
        }

        /// <summary>
        /// Разделение строки на несколько по указанному количеству символов
        /// </summary>
        /// <param name="stringToSplit"></param>
        /// <param name="maximumLineLength"></param>
        /// <returns></returns>
        private IEnumerable<string> SplitToLines(string stringToSplit, int maximumLineLength)
        {
            return default(IEnumerable<string>);
        }
    }
}
