/*
 * Hosts the tree of selected items and turns each selection into a ListViewCatItem, which it
 * publishes through ParentObj. When the selection changes, the handler derives the command type
 * from the owning subnode and builds the item against the active view's id. For axis, grid, level,
 * scope box and base or survey point types, it also fills the category name from the selected
 * model. The inner tree is dimmed while it does not have focus.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using RENTERIX.IL.Extensions;
using RENTERIX.IL.Utils;
using RENTERIX.PL.Models;

using TCADCATCOM.Utils;

namespace RENTERIX.PL.Controls; 

public partial class SelectedTreeViewCtrl
{
    public static readonly DependencyProperty SelectedTreeViewProperty = DependencyProperty.Register(
        nameof(SelectedTreeViewItemMs),
        typeof(ObservableCollection<SelectedTreeViewItemM>),
        typeof(SelectedTreeViewCtrl),
        new PropertyMetadata(new ObservableCollection<SelectedTreeViewItemM>()));

    public static readonly DependencyProperty SearchCriteriaProperty = DependencyProperty.Register(
        nameof(SearchCriteriaSelected),
        typeof(string),
        typeof(SelectedTreeViewCtrl), 
        new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ParentProps = DependencyProperty.Register(
        nameof(ParentObj), 
        typeof(object),
        typeof(SelectedTreeViewCtrl));
    
    public ObservableCollection<SelectedTreeViewItemM> SelectedTreeViewItemMs
    {
        get => (ObservableCollection<SelectedTreeViewItemM>)GetValue(SelectedTreeViewProperty);
        set => SetValue(SelectedTreeViewProperty, value);
    }

    public string SearchCriteriaSelected
    {
        get => (string)GetValue(SearchCriteriaProperty);
        set => SetValue(SearchCriteriaProperty, value);
    }

    public object ParentObj
    {
        get => GetValue(ParentProps);
        set => SetValue(ParentProps, value);
    } 

    public SelectedTreeViewCtrl()
    {
        InitializeComponent();
    }

    private void selectedTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // Selection events bubble, so only events raised by this control's own inner tree are
        // handled.
        if (!ReferenceEquals(e.OriginalSource, ctrlSelectedTreeView.selectedTreeView))
            return;

        // A cleared selection or another item type is ignored, and ParentObj keeps its last value.
        if (e.NewValue is not SelectedTreeViewItemM model)
            return;
        
        ListViewCatItem result = new ListViewCatItem(
            iD: model.ID,
            value: model.Value,
            rvtObjId: Global.ActiveView!.Id.Value,
            rvtCmdType: getRvtCmdType(model)
        );

        if (result.RvtCmdType == RvtCmdType.Center_Axis ||
            result.RvtCmdType == RvtCmdType.Grid_Head ||
            result.RvtCmdType == RvtCmdType.Level_Head ||
            result.RvtCmdType == RvtCmdType.Scope_Box ||
            result.RvtCmdType == RvtCmdType.Project_Base_Point ||
            result.RvtCmdType == RvtCmdType.Survey_Point)
        {
            // These types match no case in ListViewCatItem, so the category left empty there is
            // taken from the model's own document and category instead.
            result.Inst_Category_Name = Category.GetCategory(model.OwnerDoc, model.RvtCategory)?.Name;
        }


        // Assigning ParentObj is how the built item reaches whatever is bound to this property.
        ParentObj = result;
    }

    private RvtCmdType getRvtCmdType(SelectedTreeViewItemM model)
    {
        // Returns RvtCmdType.None when no subnode has an IDChild equal to the model's
        // OwnerSubNode.
        return ((SubNode)MvMdl.SubNodeMs!.FirstOrDefault(m => m.IDChild == model.OwnerSubNode))?.RvtCmdType ?? RvtCmdType.None;
    }
    
    private void selectedTreeView_GotFocus(object sender, RoutedEventArgs e)
    {
        ctrlSelectedTreeView.selectedTreeView.Opacity = 1;
    }

    private void selectedTreeView_LostFocus(object sender, RoutedEventArgs e)
    {
        // Half opacity marks the tree as inactive; GotFocus restores it to 1.
        ctrlSelectedTreeView.selectedTreeView.Opacity = 0.5d;
    }
}
