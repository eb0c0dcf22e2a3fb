/*
 * View that binds to the shared context when ThisParamsMap loads and filters typed text so that it
 * looks numeric.
 */
namespace RENTERIX.PL.Views
{
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using JALVORO.PL.Views;

    using RENTERIX.PL.Models;
    using RENTERIX.PL.ViewModels;

    public partial class RvtParametersMaping : BaseView
    {
        public RvtParametersMaping()
        {
            InitializeComponent();

            ThisParamsMap.Loaded += ThisParamsMap_Loaded;
        }

        private void ThisParamsMap_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = this.context;
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Typed text containing any character other than a digit or a dot is blocked by
            // marking the event handled: "5" and "." pass, while "a" and "-" are blocked.
            Regex regex = new Regex("[^0-9.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        public int CountChars(string source, char toFind)
        {
            // Counts one character by plain char comparison: "1.2.3" with '.' gives 2, an empty
            // string gives 0, and a null source throws.
            var output = 0;
            foreach (char c in source)
            {
                if (c == toFind)
                {
                    output++;
                }
            }

            return output;
        }
    }
}
