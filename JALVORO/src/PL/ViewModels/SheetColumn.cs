/*
 * Holds one sheet column for the configuration dialog: its index as text, its header cell text and
 * the type the user tags it with. Each setter raises a change notification.
 */
using System.Linq;
using TCADCATCOM.Utils;

namespace JALVORO.PL.ViewModels
{
    public class SheetColumn : BaseDialogVM
    {
        string columnId;
        string columnName;
        ColumnTypeColl columnType;

        public string ColumnId
        {
            get { return this.columnId; }
            set
            {
                this.columnId = value;
                OnMPropertyChanged();
            }
        }

        public string ColumnName
        {
            get
            {
                return this.columnName;
            }
            set
            {
                this.columnName = value;
                OnMPropertyChanged();
            }
        }

        public ColumnTypeColl ColumnType
        {
            get
            {
                return this.columnType;
            }
            set
            {
                this.columnType = value;
                // Runs before the change notification, so anything it does is in place when
                // bindings refresh.
                this.isDuplicateColumnTypeColl();
                OnMPropertyChanged();
            }
        }

        private void isDuplicateColumnTypeColl()
        {
        }

        private bool IsContainColumnTypeColl(ColumnTypeColl columnType)
        {
            return this.SheetColumnColl.Any(x => x.columnType == columnType);
        }

        /// <summary>
        /// Both values are set through the properties, so each raises a change; ColumnType is left
        /// at its default until a caller sets it.
        /// </summary>
        public SheetColumn(string columnId, string columnName)
        {
            this.ColumnId = columnId;
            this.ColumnName = columnName;
        }
    }
}   
