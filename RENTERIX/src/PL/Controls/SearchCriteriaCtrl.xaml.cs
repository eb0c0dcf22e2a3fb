using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENTERIX.PL.Controls
{
    /// <summary>
    /// Поле ввода критериев поиска
    /// </summary>
    public partial class SearchCriteriaCtrl : UserControl
    {
        /// <summary>
        /// Строка критериев поиска
        /// </summary>
        public static readonly DependencyProperty SearchCriteriaProperty =
            DependencyProperty.Register(nameof(SearchCriteria), typeof(string), typeof(SearchCriteriaCtrl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Строка критериев поиска
        /// </summary>
        public string SearchCriteria
        {
            // CLR wrapper for SearchCriteriaProperty. XAML bindings use the dependency property
            // directly, without this wrapper.
            get
            {
                return (string)GetValue(SearchCriteriaProperty);
            }
            set
            {
                SetValue(SearchCriteriaProperty, value);
            }
        }

        /// <summary>
        /// Builds the TextBox and hooks up its KeyUp handler.
        /// </summary>
        public SearchCriteriaCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Проверка на значение null
        /// </summary>
        /// <param name="obj">Объект для проверки</param>
        private bool IsNull(object obj)
        {
            return obj == null;
        }

        /// <summary>
        /// Обновление поля ввода после нажатия клавиши Enter
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Клавиша</param>
        private void TextBox_KeyEnterUpdate(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter || IsNull(sender))
            {
                return;
            }

            // The text box hands its text to SearchCriteria on Enter, not only when it loses focus.
            ((TextBox)sender).GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }
    }
}
