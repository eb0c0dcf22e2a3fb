/*
 * Holds the inputs of a catalog tree control as WPF dependency properties: the collection of tree
 * items, a search string and a flag for showing item identifiers. Each CLR property below is only
 * a typed wrapper over GetValue and SetValue, so values from bindings, styles or code all land in
 * one property store that the XAML loaded in the constructor binds against.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using RENTERIX.PL.Models;

namespace RENTERIX.PL.Controls
{
    public partial class CatBrowserTreeViewCtrl : UserControl
    {
        /// <summary>
        /// Описание параметров отображения каталога
        /// </summary>
        public static readonly DependencyProperty TreeItemsProperty =
            DependencyProperty.Register(nameof(TreeItems), typeof(ObservableCollection<TreeItemM>), typeof(CatBrowserTreeViewCtrl), new PropertyMetadata(new ObservableCollection<TreeItemM>()));
        /// <summary>
        /// Набор критериев поиска
        /// </summary>
        public static readonly DependencyProperty SearchCriteriaProperty =
            DependencyProperty.Register(nameof(SearchCriteria), typeof(string), typeof(CatBrowserTreeViewCtrl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Признак отображения идентификатора элемента каталога
        /// </summary>
        public static readonly DependencyProperty IsShowIdProperty =
            DependencyProperty.Register(nameof(IsShowId), typeof(bool), typeof(CatBrowserTreeViewCtrl), new PropertyMetadata(false));

        /// <summary>
        /// Bindings in XAML write through the dependency property system, not through this setter,
        /// so logic added to any wrapper setter would be skipped for bound values.
        /// </summary>
        public ObservableCollection<TreeItemM> TreeItems
        {
            get
            {
                return (ObservableCollection<TreeItemM>)GetValue(TreeItemsProperty);
            }
            set
            {
                SetValue(TreeItemsProperty, value);
            }
        }

        public string SearchCriteria
        {
            get
            {
                // Returns string.Empty until a value is set; null comes back only if a caller
                // assigns it.
                return (string)GetValue(SearchCriteriaProperty);
            }
            set
            {
                SetValue(SearchCriteriaProperty, value);
            }
        }

        public bool IsShowId
        {
            get
            {
                // The cast holds for any stored value because the property is registered as bool;
                // an unset control reads false.
                return (bool)GetValue(IsShowIdProperty);
            }
            set
            {
                SetValue(IsShowIdProperty, value);
            }
        }

        /// <summary>
        /// Builds the TreeView whose ItemsSource binds to TreeItems by element name.
        /// </summary>
        public CatBrowserTreeViewCtrl()
        {
            // Loads the XAML markup and creates its named elements; none of them exist before this
            // call returns.
            InitializeComponent();
        }
    }
}
