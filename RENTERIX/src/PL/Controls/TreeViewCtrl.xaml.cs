/*
 * Wraps the catalog tree and turns a selection in it into a ListViewCatItem for the owner.
 * TreeItems, SearchCriteria and IsShowId are bindable inputs, and ParentObj is the output. When
 * the tree's own selection changes to a TreeItemM, the handler copies the item's ID, value and
 * command type and the active view's id into a new record. For a few command types it adds a
 * category name, then assigns the record to ParentObj.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using RENTERIX.IL.Extensions;
using RENTERIX.IL.Utils;
using RENTERIX.PL.Models;

using TCADCATCOM.Utils;

namespace RENTERIX.PL.Controls; 

public partial class TreeViewCtrl
{
    /// <summary>
    /// The same caveat applies: the default collection is one instance shared across every
    /// TreeViewCtrl that never sets TreeItems.
    /// </summary>
    public static readonly DependencyProperty TreeItemsProperty = DependencyProperty.Register(
        nameof(TreeItems),
        typeof(ObservableCollection<TreeItemM>),
        typeof(TreeViewCtrl),
        new PropertyMetadata(new ObservableCollection<TreeItemM>()));

    /// <summary>
    /// The empty-string default means the getter returns a non-null string even when nothing is
    /// bound.
    /// </summary>
    public static readonly DependencyProperty SearchCriteriaProperty = DependencyProperty.Register(
        nameof(SearchCriteria),
        typeof(string),
        typeof(TreeViewCtrl), 
        new PropertyMetadata(string.Empty));

    /// <summary>
    /// With the explicit false default, the unboxing cast in IsShowId's getter always finds a bool,
    /// even before anything sets it.
    /// </summary>
    public static readonly DependencyProperty IsShowIdProperty = DependencyProperty.Register(
        nameof(IsShowId), 
        typeof(bool),
        typeof(TreeViewCtrl),
        new PropertyMetadata(false));

    /// <summary>
    /// No metadata is given, so ParentObj reads null until a selection or a binding sets it.
    /// </summary>
    public static readonly DependencyProperty ParentProps = DependencyProperty.Register(
        nameof(ParentObj),
        typeof(object),
        typeof(TreeViewCtrl));

    public ObservableCollection<TreeItemM> TreeItems
    {
        get => (ObservableCollection<TreeItemM>)GetValue(TreeItemsProperty);
        set => SetValue(TreeItemsProperty, value);
    }

    public string SearchCriteria
    {
        get => (string)GetValue(SearchCriteriaProperty);
        set => SetValue(SearchCriteriaProperty, value);
    } 
    
    public bool IsShowId
    {
        get => (bool)GetValue(IsShowIdProperty);
        set => SetValue(IsShowIdProperty, value);
    }

    public object ParentObj
    {
        get => GetValue(ParentProps);
        set => SetValue(ParentProps, value);
    }

    public TreeViewCtrl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each handled selection builds a fresh record. If the new value is not a TreeItemM, such as
    /// null after the items are cleared, ParentObj keeps its previous record.
    /// </summary>
    private void treeViewCatalog_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // Ignores SelectedItemChanged bubbling up from nested trees inside the item templates.
        if (!ReferenceEquals(e.OriginalSource, treeViewCatalog))
            return;
        
        if (e.NewValue is not TreeItemM model)
            return;

        // Unlike SelectedTreeViewCtrl, the command type comes straight from the item, and
        // isCatalogObj is passed explicitly.
        ListViewCatItem result = new ListViewCatItem(
            iD: model.ID,
            value: model.Value,
            rvtObjId: Global.ActiveView!.Id.Value,
            rvtCmdType: model.RvtCmdType,
            isCatalogObj: false
        );

        // Only these six command types get a category name here. For any other type,
        // Inst_Category_Name keeps whatever value the constructor leaves.
        if (result.RvtCmdType == RvtCmdType.Center_Axis ||
            result.RvtCmdType == RvtCmdType.Grid_Head ||
            result.RvtCmdType == RvtCmdType.Level_Head ||
            result.RvtCmdType == RvtCmdType.Scope_Box ||
            result.RvtCmdType == RvtCmdType.Project_Base_Point ||
            result.RvtCmdType == RvtCmdType.Survey_Point)
        {
            // The item's category is cast to RvtCategory for the lookup. The ?. gives a null name
            // when GetCategory returns null.
            result.Inst_Category_Name = Category.GetCategory(model.OwnerDoc, (RvtCategory)model.RvtCategory)?.Name;
        }

        // As in SelectedTreeViewCtrl, the record goes out through ParentObj to the owner.
        ParentObj = result;
    }
}
