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
            if (value is not string text || !int.TryParse(parameter as string, out int maximumLineLength))
            {
                return value;
            }

            return string.Join(Environment.NewLine, SplitToLines(text, maximumLineLength));
        }

        /// <summary>
        /// Part of IValueConverter; WPF calls it only for two-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        /// <summary>
        /// Разделение строки на несколько по указанному количеству символов
        /// </summary>
        /// <param name="stringToSplit"></param>
        /// <param name="maximumLineLength"></param>
        /// <returns></returns>
        private IEnumerable<string> SplitToLines(string stringToSplit, int maximumLineLength)
        {
            // Words go on a line while it stays within the length; a longer word stands on a line of its own.
            string line = string.Empty;
            foreach (string word in stringToSplit.Split(' '))
            {
                if (line.Length > 0 && line.Length + 1 + word.Length > maximumLineLength)
                {
                    yield return line;
                    line = string.Empty;
                }

                line = line.Length > 0 ? line + " " + word : word;
            }

            yield return line;
        }
    }
}
