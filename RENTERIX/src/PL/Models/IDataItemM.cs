/*
 * Contract for a cloneable data item that carries an id, icon state and a context menu.
 */
using System;
using System.Collections.ObjectModel;

using RENTERIX.PL.ViewModels;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models;

namespace RENTERIX.PL.Models
{
    /// <summary>
    /// Inherits ICloneable, so every implementer must supply Clone. Clone returns object, so
    /// callers need a cast.
    /// </summary>
    public interface IDataItemM : ICloneable
    {
        public string ItemId { get; set; }
        public string Description { get; set; }

        public AppIcon IconClosed { get; set; }
        public AppIcon IconOpened { get; set; }


        /*-- Extension --*/
        public string SubIconKind { get; set; }
        public bool IsSubIconVisible { get; set; }
        public bool IsNote { get; set; }
        /// <summary>
        /// Exposed without a setter, so through this interface callers can change the menu's
        /// contents but not replace the collection.
        /// </summary>
        public ObservableCollection<MenuItemM> ContextMenuItems { get; }
    }
}
