/*
 * Prepares a DXF export for one Revit sheet. It creates an empty netDxf document and keeps the
 * sheet and export scale beside it in private properties. It implements IExportDxfMngrV2, and the
 * state is set once in the constructor.
 */
#region Namespaces
using netDxf.Header;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using ELLERIA.REV.AArea.App.Models.AP;
using ELLERIA.REV.AArea.App.Models.av4;
using ELLERIA.REV.AArea.App.Revit;
using ELLERIA.REV.AArea.App.ViewModels;
using ELLERIA.REV.AArea.App.Views;
using Color = netDxf.AciColor;
using DXF = netDxf;
#endregion Namespaces

namespace ELLERIA.REV.AArea.App.RevitDL.Managers
{
    public class ExportDxfMngrV2 : IExportDxfMngrV2
    {
        #region Properties

        private netDxf.DxfDocument _dxfDoc { get; set; }
        private ViewSheet _rvtSheet { get; set; }
        private ExportScale _scale { get; set; }
        /// <summary>
        /// Never assigned, so it stays at the Vector2 default.
        /// </summary>
        private netDxf.Vector2 _rvtSheetBoundary { get; set; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// The sheet and scale are stored exactly as given, with no null checks.
        /// </summary>
        public ExportDxfMngrV2(ViewSheet rvtSheet, ExportScale scale)
        {

            // A fresh document is created for each instance, so every export starts from an empty
            // drawing.
            _dxfDoc = new netDxf.DxfDocument();
            _rvtSheet = rvtSheet;
            _scale = scale;
        }

        #endregion Constructors

        #region Methods    
        #endregion Methods

        #region Statics

        #endregion Statics

       
    }
}
