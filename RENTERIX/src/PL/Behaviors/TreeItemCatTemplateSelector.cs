/*
 * Chooses the tree node template. A TreeItemM whose NdFlag is exactly "catalog" gets
 * TreeViewItemCatalog, any other TreeItemM gets TreeViewItemSubnode, and any other item throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using RENTERIX.PL.Models;

namespace RENTERIX.PL.Behaviors;

internal class TreeItemCatTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is TreeItemM model)
        {
            // FindResource searches upward from the container and throws if the key is not found,
            // so both keys must be reachable from where the tree is hosted.
            FrameworkElement element = (FrameworkElement)container;
            if (model.NdFlag == "catalog")
            {
                return (DataTemplate)element.FindResource("TreeViewItemCatalog");
            }

            else
            {
                return (DataTemplate)element.FindResource("TreeViewItemSubnode");
            }
        }
        throw new InvalidOperationException("Should not happen");
    }
}
