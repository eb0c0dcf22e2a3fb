/*
 * Contract for a catalog tree node that holds price and quantity data, links to an IDataItemM
 * payload and can filter itself against search text.
 */
using System.Collections.ObjectModel;

using RENTERIX.Utils;

namespace RENTERIX.PL.Models
{
    public interface ITreeItemM
    {
        ObservableCollection<TreeItemM> Children { get; set; }
        public string ItemId { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Quantity is an int while Price is a double, so fractional quantities cannot be held.
        /// </summary>
        public int Quantity { get; set; }
        public double Price { get; set; }


        public bool IsExpanded { get; set; }

        public bool IsVisible { get; set; }

        public bool IsMatchSearchCriteria { get; set; }

        public bool IsNote { get; set; }
        public IDataItemM Data { get; set; }
        bool FilterTreeViewItem(string searchText);
    }
}
