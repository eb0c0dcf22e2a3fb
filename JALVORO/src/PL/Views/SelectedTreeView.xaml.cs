/*
 * Code-behind for a dialog view of tree items that offers a button to pick a matching Revit item.
 * Selection changes show or hide that button. Its click reads the view model's current item, lets
 * the user pick a Revit item by family name, stores the result as the mapping settings and closes
 * the dialog.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALVORO.Common;
using JALVORO.DM;
using RENTERIX.PL.Models;

namespace JALVORO.PL.Views;

/// <summary>
/// Interaction logic for SelectedTreeView.xaml
/// </summary>
public partial class SelectedTreeView : BaseDialogView
{
    public SelectedTreeView()
    {
        InitializeComponent();
    }

    private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (ListProps.SelectedItem != null)
        {
            // Only the first TreeItemM among the newly added items decides, because the loop
            // breaks after it. With none, the button keeps its current state.
            foreach (var item in e.AddedItems.OfType<TreeItemM>())
            {
                // The show button is shown for section items that carry Revit properties and
                // hidden for every other item.
                if(item.TreeItemType == enumTreeItemType.SectionItem &&
                    item.DataHolder is ElleRiaCatPropertiesForRevit elleRia)
                {
                    this.show_selected_revit_items.Visibility = Visibility.Visible;
                } 
                else
                {
                    this.show_selected_revit_items.Visibility = Visibility.Collapsed;
                }
                break;
            }
        }
        else
        {
            this.show_selected_revit_items.Visibility = Visibility.Collapsed;
        }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        // Leaves only when the button is neither visible on screen nor set to Visible.
        if (!show_selected_revit_items.IsVisible && show_selected_revit_items.Visibility != Visibility.Visible)
            return;

        if (
            DataContext is JALVORO.PL.ViewModels.SelectedTreeVM vm &&
            vm.CurrentTreeItem is TreeItemM current && 
            current.TreeItemType == enumTreeItemType.SectionItem && 
            current.DataHolder is ElleRiaCatPropertiesForRevit elleRia
        )
        {
            // The family name is the file name without its extension, so Door.rfa gives Door.
            string familyName = Path.GetFileNameWithoutExtension(elleRia.FamilyPath);
            JALVORO.UIClasses.SelectRevitItems selectRevitItems =
                     new(familyName);

            JALVORO.UIClasses.PropItems.PropItem result =
                selectRevitItems.SelectRevitItem();

            // When no item is picked, the settings stay as they were and the dialog stays open.
            if (result != null)
            {
                TinySettingsTracker.Instance.TransMapSettings =
                new AppMapSettingsM(new CategoryM(result.ItemGeometryType), result.ItemName);
                this.Close_Click(sender, e);
            }
        }
    }
}
