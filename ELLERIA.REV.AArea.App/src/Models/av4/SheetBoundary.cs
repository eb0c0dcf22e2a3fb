/*
 * Wraps a Revit ViewSheet and reads the sheet's outline as soon as it is constructed. The sheet
 * and a netDxf vector are held in private properties.
 */
#region Namespaces


using Autodesk.Revit.DB;
using ELLERIA.REV.AArea.App.Revit.Ext.Rvt;
using DXF = netDxf;

#endregion Namespaces

namespace ELLERIA.REV.AArea.App.Models.av4
{
    public class SheetBoundary
    {
        #region Properties

        private ViewSheet _rvtSheet { get; set; }
        private DXF.Vector2 _dxfSheetBoundary { get; set; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// The calculation runs inside the constructor, so rvtSheet must not be null. Otherwise
        /// reading Outline throws during construction.
        /// </summary>
        public SheetBoundary(ViewSheet rvtSheet)
        {
            _rvtSheet = rvtSheet;
            _calcSheetBoundary();
        }
        private void _calcSheetBoundary()
        {
            // Outline gives the sheet extents as a BoundingBoxUV.
            var b = _rvtSheet.Outline;
        }
        #endregion Constructors

        #region Methods    
        #endregion Methods

        #region Statics

        #endregion Statics
    }
}
