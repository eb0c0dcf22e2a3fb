/*
 * Holds one catalog code string in an Id property, assigned through the base SetProperty;
 * SelectedTreeViewItemM keeps these in its CatalogIds list.
 */
using System.Windows;

namespace RENTERIX.PL.Models
{
    public class CatalogIdM : TCADCATCOM.PL.Models.BaseM
    {

        private string _id;
        public string Id { get => _id; set => SetProperty(ref _id, value); }
        public CatalogIdM() : base() { }
    }
}
