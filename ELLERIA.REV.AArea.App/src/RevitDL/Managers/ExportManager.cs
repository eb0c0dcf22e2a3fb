/*
 * Exports a project's area-plan sheets, writing for each sheet a header-only .dat file, a .dxf
 * file and a .dwfx file. Export and ExportSheet get sheets from SheetManager, and
 * ExportSheetToRobot runs the file steps in a fixed order, stopping after a .dat or .dwfx failure
 * but going on after .dxf errors. Layer names, symbols and exported dictionaries depend on the
 * municipality type, which comes from the class of Project.AttachedData. In the .dxf, area
 * geometry is mapped through the inverse crop transform, converted from feet to centimetres and
 * shifted by a move vector that ViewportToDxf updates for each viewport. If a write throws, it is
 * retried in a fixed fallback folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using NLog;

using ELLERIA.REV.AArea.App.Data.Models;
using ELLERIA.REV.AArea.App.DebugUtils;
using ELLERIA.REV.AArea.App.RevitDL.Managers.ExportModels;
using ELLERIA.REV.AArea.App.Services;
using ELLERIA.REV.AArea.App.ViewModels;

using AciColor = netDxf.AciColor;
using DxfObject = netDxf.DxfObject;
using Layer = netDxf.Tables.Layer;
using LwPolyline = netDxf.Entities.LwPolyline;
using LwPolylineVertex = netDxf.Entities.LwPolylineVertex;
using Vector2 = netDxf.Vector2;
using Vector3 = netDxf.Vector3;

namespace ELLERIA.REV.AArea.App.RevitDL.Managers;

public class ExportManager
    : BaseManager
    , IDisposable
{
    #region [properties]

    public ProjectManager ProjectMngr { get; private set; }

    /// <summary>
    /// Project whose area scheme is exported: RvtId is looked up as an AreaScheme element, Name
    /// appears in messages, and the runtime type of AttachedData decides every municipality branch.
    /// </summary>
    public AAreaProjectModel Project { get; private set; }

    /// <summary>
    /// Read only by GetOutputPath to find the .rvt file's folder; other members use the inherited
    /// Uidoc and Doc.
    /// </summary>
    public UIDocument UiDoc { get; private set; }

    #endregion

    #region [class]
    // Dispose() calls Dispose(true)
    #region IDisposable Support

    public void Dispose()
    {
        // Takes the same release path as the finalizer but with disposing true, then suppresses
        // finalization so the finalizer does not run a second release after an explicit Dispose.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #region Destructor/Finalizer

    // This code added to correctly implement the disposable pattern.
    protected virtual void Dispose(bool disposing)
    {
        // If you need thread safety, use a lock around these  
        // operations, as well as in your methods that use the resource. 
        if (disposing)
        {
            // Free managed objects. 
            ReleaseManagedResources();
        }

        // Free unmanaged objects 
        ReleaseUnmanagedResources();
    }

    private void ReleaseUnmanagedResources()
    {

    }

    private void ReleaseManagedResources()
    {
    }

    // Use C# destructor syntax for finalization code. 
    ~ExportManager()
    {
        // Simply call Dispose(false).
        Dispose(false);
    }
    #endregion

    #endregion
    #endregion

    /// <summary>
    /// The document and browser go to BaseManager, which supplies the Doc, Uidoc and Browser
    /// members used throughout this class.
    /// </summary>
    public ExportManager(UIDocument uidoc, AAreaBrowserVM browser, ProjectManager projectManager, AAreaProjectModel project) : base(uidoc, browser)
    {
        ProjectMngr = projectManager;

        Project = project;
        UiDoc = uidoc;
    }

    #region [perform methods]

    /// <summary>
    /// Export Sheet
    /// </summary>
    public void ExportSheet(AAreaSheetModel sheetModel)
    {
        // Scans every sheet of the project instead of fetching one by id, and skips the empty-list
        // and duplicate-name checks that Export makes. The counter advances only on a match, so
        // the matching sheet is exported with counter 1, which SheetToDxf passes to the frame
        // symbol for Common projects.
        List<ViewSheet> projSheetsList = GetProjViewSheets();
        int sheetCounter = 1;
        foreach (ViewSheet sheet in projSheetsList)
        {
            if (sheet.Id.IntegerValue == sheetModel.RvtId)
            {
                ExportSheetToRobot(sheet, sheetCounter);
                sheetCounter++;
            }
        }
    }

    /// <summary>
    /// Sheet names go into every output file name together with the document title and scheme name,
    /// so two sheets with one name would write to the same paths. The first repeat found logs a
    /// warning, shows one error and ends the scan; for example, names A, B, A fail at the third
    /// sheet.
    /// </summary>
    private bool IsValidSheetsNames(List<ViewSheet> sheetsList)
    {
        bool isValidSheetsList = true;
        List<string> addedSheetsNames = [];
        foreach (var sheet in sheetsList)
        {
            if (addedSheetsNames.Contains(sheet.Name))
            {
                var msg = $"Project {Project.Name} contains duplicate sheet name: {sheet.Name}";
                LogSrv.Instance.Warn(msg);
                RvtMsgService.Instance.ShowError(msg);
                isValidSheetsList = false;
                break;
            }
            else
                addedSheetsNames.Add(sheet.Name);
        }
        return isValidSheetsList;
    }

    /// <summary>
    /// Export project's sheets and all related viewplans
    /// </summary>
    public void Export()
    {
        List<ViewSheet> projSheetsList = GetProjViewSheets();
        // Both checks run before any file is written, so an empty sheet list or a single duplicate
        // name cancels the whole export.
        if (!IsAnySheetExists(projSheetsList))
            return;

        if (!IsValidSheetsNames(projSheetsList))
            return;

        // Sheets are numbered 1, 2, 3 in list order; the number reaches the DXF frame symbol
        // through SheetToDxf.
        int sheetCounter = 1;

        foreach (ViewSheet sheet in projSheetsList)
        {
            ExportSheetToRobot(sheet, sheetCounter);
            sheetCounter++;

        }
    }

    private bool IsAnySheetExists(List<ViewSheet> projSheetsList)
    {
        // An empty list is logged as an error and shown to the user before false is returned; any
        // count above zero returns true without a message.
        bool ans = false;
        if (projSheetsList.Count == 0)
        {
            string msg = $"There are no sheets in project {Project.Name}";
            LogSrv.Instance.Error(msg);
            RvtMsgService.Instance.ShowError(msg);
            ans = false;
        }
        else
        {
            ans = true;
        }
        return ans;
    }

    /// <summary>
    /// Measures the sheet outline in centimetres and accepts whole numbers in both directions
    /// without asking. Otherwise it shows the measured size formatted with "f" next to the
    /// truncated size, for example 84.13 x 59.40 shown against 84 x 59, and returns the user's
    /// Yes/No answer.
    /// </summary>
    private bool IsContinueWithSheetSize(ViewSheet sheet)
    {
        bool ans = false;

        BoundingBoxUV sheetOutline = sheet.Outline;

        double x = Distance(sheetOutline.Max.U, sheetOutline.Min.U);
        double y = Distance(sheetOutline.Max.V, sheetOutline.Min.V);
        double sheetSizeCmX = UnitUtils.ConvertFromInternalUnits(x, UnitTypeId.Centimeters);
        double sheetSizeCmY = UnitUtils.ConvertFromInternalUnits(y, UnitTypeId.Centimeters);

        bool isValidSheetSize = IsInteger(sheetSizeCmX) && IsInteger(sheetSizeCmY);

        if (isValidSheetSize)
        {
            ans = true;
        }
        else
        {
            string msgBoxMessage = string.Empty;
            msgBoxMessage += $"Sheet [{sheet.Name}] Size is: [{sheetSizeCmX.ToString("f")}X{sheetSizeCmY.ToString("f")}]. \r\n";

            msgBoxMessage += $"Sheet Size would be: [{(int)(sheetSizeCmX)}X{(int)sheetSizeCmY}]. \r\n";

            msgBoxMessage += $"Do you want to Continue ?";

            if (RvtMsgService.Instance.ShowYesNo(msgBoxMessage))
            {
                ans = true;
            }
            else
            {
                ans = false;
            }
        }

        return ans;

    }

    /// <summary>
    /// Exact remainder test: 42.0 passes while 42.0000001 fails, so any rounding left by the unit
    /// conversion counts as a size that is not whole.
    /// </summary>
    private bool IsInteger(double n)
    {
        bool ans = false;

        if (n % 1 == 0)
        {
            ans = true;
        }
        return ans;
    }

    /// <summary>
    /// Same measurement as IsContinueWithSheetSize but with no prompt: the sizes in centimetres are
    /// always written to x and y, and the result tells whether both are whole numbers.
    /// </summary>
    private bool ValidateSheetSize(ViewSheet sheet, ref double x, ref double y)
    {
        bool ans = false;

        BoundingBoxUV sheetOutline = sheet.Outline;

        double _x = Distance(sheetOutline.Max.U, sheetOutline.Min.U);
        _x = UnitUtils.ConvertFromInternalUnits(_x, UnitTypeId.Centimeters);

        double _y = Distance(sheetOutline.Max.V, sheetOutline.Min.V);
        _y = UnitUtils.ConvertFromInternalUnits(_y, UnitTypeId.Centimeters);

        x = _x;
        y = _y;
        if (x % 1 == 0 && y % 1 == 0)
        {
            ans = true;
        }

        return ans;
    }

    /// <summary>
    /// Gives the gap between two coordinates, equal to |a - b| for every sign combination. When
    /// both have the same sign, the smaller magnitude is taken from the larger (5 and 2 give 3);
    /// otherwise the magnitudes add (2 and -1 give 3). A zero falls into the adding branch.
    /// </summary>
    private double Distance(double a, double b)
    {
        double ans = 0;

        if ((a > 0 && b > 0) || (a < 0 && b < 0))
        {
            ans = Math.Max(Math.Abs(a), Math.Abs(b)) - Math.Min(Math.Abs(a), Math.Abs(b));
        }
        else
        {
            ans = Math.Abs(a) + Math.Abs(b);
        }

        return ans;
    }

    private List<ViewSheet> GetProjViewSheets()
    {
        // A SheetManager for this project supplies the sheet elements and is disposed on return;
        // each element is added after an as-cast to ViewSheet.
        List<ViewSheet> projSheetsList = [];

        using SheetManager mngrSheets = new(Uidoc, Browser, Project);
        mngrSheets.GetSheetElemens().ForEach(x => projSheetsList.Add(x as ViewSheet));

        return projSheetsList;
    }

    /// <summary>
    /// Export Sheet which include viewports of floor plans
    /// </summary>
    /// <param name="sheet"></param>
    private void ExportSheetToRobot(ViewSheet sheet, int sheetCounter)
    {
        GetAreaPlans(sheet);

        // Each step has its own handler. A .dat or .dwfx failure is logged, shown and returns,
        // skipping every later step, while .dxf, zip and folder-opening failures are reported and
        // the method moves on.
        try
        {
            CreateDat(sheet.Name);
        }
        catch (Exception exception)
        {
            LogSrv.Instance.Error("Error while attempting creating current .dat file ... \n" + exception.Message);
            RvtMsgService.Instance.ShowError("Error while attempting creating current .dat file ...");
            return;
        }


        try
        {
            CreateDxf(sheet, sheetCounter);
        }
        catch (Exception exception)
        {
            LogSrv.Instance.Error("Error while attempting creating current .dfx file ... \n" + exception.Message);
            RvtMsgService.Instance.ShowError("Error while attempting creating current .dfx file ... \n" + exception.Message);
        }

        try
        {
            CreateDwfx(sheet);
        }
        catch (Exception exception)
        {
            LogSrv.Instance.Error("Error while attempting creating current .dwf file ... \n" + exception.Message);
            RvtMsgService.Instance.ShowError("Error while attempting creating current .dwf file ...");
            return;
        }

        try
        {
            CreateZip();
        }
        catch (Exception exception)
        {
            LogSrv.Instance.Error("Error while attempting creating current .dat/.dfx/.dwf file ..., no zip was created" + exception.Message);
            RvtMsgService.Instance.ShowError("Robot Files are ready, but an Error ocurred while attempting to create a zip file.");
        }

        try
        {
            // Runs last so that Explorer, when enabled, opens the folder that already holds this
            // sheet's files.
            OpenFolder();
        }
        catch (Exception exception)
        {
            LogSrv.Instance.Error("Specified export path is invalid, Opening alternative export code directory... \n" + exception.Message);
            RvtMsgService.Instance.ShowError("Specified export path is invalid, \ncouldn't open directory.");
        }
    }

    private void CreateDxf(ViewSheet sheet, int sheetCounter)
    {
        // Only viewports of area plans in the project's own area scheme are drawn. Their shared
        // scale goes to ExportToDxf, and a result of -1 makes this step throw, which
        // ExportSheetToRobot reports without stopping the later steps.
        List<Viewport> areaPlanViewports = GetAreaPlansViewports(sheet);
        int viewportsScale = ValidateViewportsScale(areaPlanViewports);
        // проверяет, что у viewport есть данные и viewportsScale !=  -1 
        if (viewportsScale == -1)
            throw new Exception("Error getting Viewport Scale Value");

        ExportToDxf exportToDxf = new(sheet, viewportsScale);

        // The sheet frame is added before the viewports, and the file is saved only after every
        // viewport has been processed, so one .dxf holds the whole sheet.
        SheetToDxf(exportToDxf, sheetCounter);

        ViewportsToDxf(exportToDxf, areaPlanViewports);

        string path = GetOutputPath();
        string fileName = GetOutputFileName(sheet.Name, "dxf");
        string fileFullPath = Path.Combine(path, fileName);
        // Any exception from saving to the configured folder retries once in the fallback folder
        // under the same file name; a second failure propagates to ExportSheetToRobot.
        try
        {
            exportToDxf.SaveDxf(fileFullPath);
        }
        catch (Exception)
        {
            fileFullPath = Path.Combine(GetAlternativeExportDir(), fileName);
            exportToDxf.SaveDxf(fileFullPath);
        }

    }

    private string GetAlternativeExportDir()
    {
        // Fixed folder on drive C, created when missing. The .dat, .dxf and .dwfx writers retry
        // here after a failure, and OpenFolder uses it when the output folder does not exist.
        string tempDir = @"C:\tempRevitExport";
        DirectoryInfo dir = new (tempDir);
        if(!dir.Exists)
            dir.Create();

        return dir.FullName;
    }

    private void SheetToDxf(ExportToDxf exportToDxf, int sheetCounter)
    {
        // Each municipality puts the sheet frame on its own project-frame layer. Common also draws
        // a frame symbol numbered by sheetCounter, Jerusalem adds a project block filled from the
        // project's data dictionary, and TelAviv gets the frame alone.
        AAreaProjMuniType projMuniType = GetProjMuniType();
        switch (projMuniType)
        {
            case AAreaProjMuniType.Common:
                AreaCodeCollCommonModel codesCommon = AAreaBrowserVM.CodesCommon;
                exportToDxf.AddSheetFrame(codesCommon.LayNameProjectFrame);
                exportToDxf.AddFrameSymbol(codesCommon.LayNameProjectFrame, sheetCounter);
                break;
            case AAreaProjMuniType.Jerusalem:
                AreaCodeCollJerusalemModel codesJerusalem = AAreaBrowserVM.CodesJerusalem;
                exportToDxf.AddSheetFrame(codesJerusalem.LayNameProjectFrame);
                // GetProjMuniType returns Jerusalem only for ProjJerusalemModel data, so this cast
                // matches the branch.
                var projAttachedData = (Project.AttachedData as ProjJerusalemModel).GetPropAsDic();
                exportToDxf.AddProjectSymbol(projAttachedData, codesJerusalem.LayNameProjectBlock);
                break;
            case AAreaProjMuniType.TelAviv:
                AreaCodeCollTelAvivModel codesTelAviv = AAreaBrowserVM.CodesTelAviv;
                exportToDxf.AddSheetFrame(codesTelAviv.LayNameProjectFrame);
                break;
        }
    }

    private void ViewportsToDxf(ExportToDxf exportToDxf, List<Viewport> areaPlanViewports)
    {
        foreach (Viewport viewport in areaPlanViewports)
        {
            // Each area-plan view gets a visible, active crop box before it is drawn; failures
            // there are only logged, so the viewport is still exported with whatever settings it
            // had.
            ViewPlan view = Doc.GetElement(viewport.ViewId) as ViewPlan;
            try
            {
                PrepareViewToExport(view);
            }
            catch (Exception exception)
            {
                LogSrv.Instance.Error(exception.Message);
            }
            try
            {
                // ViewportToDxf has to come first because it updates the move vector that
                // AreasToDxf relies on; any exception here skips only this viewport and the loop
                // goes on with the next one.
                AAreaPlanModel areaPlanModel = ViewportToDxf(exportToDxf, viewport, view);
                var areas = AreasToDxf(exportToDxf, viewport, view, areaPlanModel);
                // Duplicate removal runs once per viewport, on the objects just returned for that
                // viewport's areas.
                exportToDxf.RemoveDuplicatePoly(areas);
            }
            catch (Exception exception)
            {
                LogSrv.Instance.Error("Error while attempting creating current .dfx file ... \n" + exception.Message);
                RvtMsgService.Instance.ShowError("Error while attempting creating current .dfx file ... \n" + exception.Message);
            }
        }
    }

    /// <summary>
    /// Fills the three outputs from the area's typed data and the matching municipality code
    /// collection. The caller's defaults are overwritten only in the branch that matches the
    /// project type.
    /// </summary>
    private void GetAreaDataByMuni(AAreaAreaModel areaModel, ref Dictionary<string, string> areaParametersToExport, ref string layerNameArea, ref string layerNameAreaBlock)
    {
        AAreaProjMuniType projMuniType = GetProjMuniType();
        switch (projMuniType)
        {
            case AAreaProjMuniType.Common:

                var areaModelCommonTyped = areaModel.AttachedData as AreaCommonModel;
                areaParametersToExport = areaModelCommonTyped.GetPropAsDic();

                AreaCodeCollCommonModel codesCommon = AAreaBrowserVM.CodesCommon;
                layerNameArea = codesCommon.LayNameAreaFrame;
                layerNameAreaBlock = codesCommon.LayNameAreaBlock;

                break;

            case AAreaProjMuniType.Jerusalem:

                var areaModelJerusalemTyped = areaModel.AttachedData as AreaJerusalemModel;
                areaParametersToExport = areaModelJerusalemTyped.GetPropAsDic();

                AreaCodeCollJerusalemModel codesJerusalem = AAreaBrowserVM.CodesJerusalem;
                layerNameArea = codesJerusalem.LayNameAreaFrame;
                layerNameAreaBlock = codesJerusalem.LayNameAreaBlock;

                break;

            case AAreaProjMuniType.TelAviv:

                var areaModelTelAvivTyped = areaModel.AttachedData as AreaTelAvivModel;
                areaParametersToExport = areaModelTelAvivTyped.GetPropAsDic();

                AreaCodeCollTelAvivModel codesTelAviv = AAreaBrowserVM.CodesTelAviv;
                layerNameArea = codesTelAviv.LayNameAreaFrame;
                layerNameAreaBlock = codesTelAviv.LayNameAreaBlock;

                break;
        }
    }

    private void AreaToDXF(ExportToDxf exportToDxf,
                           List<DxfObject> viewObj,
                           ViewPlan view,
                           AreaManager areaManager,
                           AAreaAreaModel areaModel)
    {
        // Handles one area: reads the crop transform, keeps the area's largest boundary loop, and
        // passes it with the area's text data and location point to AddAreaToDXF, appending the
        // returned objects to viewObj.
        BoundingBoxXYZ cropbbox = view.CropBox;
        XYZ cropBoxMin = cropbbox.Transform.Origin;
        DebugInfo.DInfo(cropbbox, "current View's CropBox");
        DebugInfo.DInfo(cropBoxMin, "cropBoxMin");

        //select Area from Area Management
        SpatialElement area = areaManager.GetAreaAsSpartial(areaModel);

        //Area Boundaries (horizontal) taken directly from  Area
        SpatialElementBoundaryOptions opts = new SpatialElementBoundaryOptions();


        Dictionary<string, string> areaParametersToExport = [];
        var layerNameArea = "0";
        var layerNameAreaBlock = "0";
        GetAreaDataByMuni(areaModel, ref areaParametersToExport, ref layerNameArea, ref layerNameAreaBlock);
        // Both layers get ACI colour index 1. Their names stay "0" only if GetAreaDataByMuni
        // leaves them unchanged.
        Layer areaLayer = new (layerNameArea)
        {
            Color = new AciColor(1),
        };

        Layer areaBlockLayer = new (layerNameAreaBlock)
        {
            Color = new AciColor(1),
        };

        // The area's location point anchors its text block; the cast expects the area to have a
        // point location.
        XYZ pArea = (area.Location as LocationPoint).Point;

        List<CurveArray> areasCollection = [];

        var boundariesList = area.GetBoundarySegments(opts);
        var cropTransform = view.CropBox.Transform;
        // The crop transform is applied to its own X axis, and the angle back to the original X
        // axis is measured around the crop Z axis. A crop rotated by 30 degrees gives 30 degrees
        // (0.5236 rad), and the value is only logged here.
        var rotatedBasisX = cropTransform.OfVector(cropTransform.BasisX);

        var angleRadians = cropTransform.BasisX.AngleOnPlaneTo(rotatedBasisX, cropTransform.BasisZ);
        var angleDegrees = angleRadians * (180.0 / Math.PI);
        DebugInfo.DInfo($"{angleDegrees}", "angle grad");

        // The outer loop is chosen by enclosed area, not by its position in the list Revit
        // returns.
        UpdateAreaListExternalOnly(boundariesList, areasCollection);
        // areasCollection -  массив point, внешних границ аера ( внутренних границ нету)
        AddAreaToDXF(exportToDxf, areaLayer, areaBlockLayer, areasCollection, areaParametersToExport, pArea, cropBoxMin, view, cropTransform, angleRadians).ForEach(viewObj.Add);
    }

    //Creates Lines layer containing lines form area boundries.
    //Creates Text layer
    private List<DxfObject> AreasToDxf(ExportToDxf exportToDxf,
                                     Viewport viewport,
                                     ViewPlan view,
                                     AAreaPlanModel areaPlanModel)
    {
        // Collects the objects returned for every area of the plan. The AreaManager is scoped to
        // the loop and disposed before the list is returned. AddAreaToDXF adds polylines straight
        // to the DXF file, so this list holds the text objects.
        List<DxfObject> viewObj = [];
        //for every areaModel
        using (AreaManager AreaMngr = new(Uidoc, Browser, areaPlanModel))
        {
            foreach (AAreaAreaModel areaModel in AreaMngr.GetAreaModels())
            {
                AreaToDXF(exportToDxf, viewObj, view, AreaMngr, areaModel);
            }
        }
        return viewObj;
    }

    private void RotateTransform(string tName, IList<IList<BoundarySegment>> boundariesList, AAreaAreaModel areaModel, XYZ locationArea, double angleRad)
    {
        using Transaction tx = new(Doc, tName);
        tx.Start();
        foreach (IList<BoundarySegment> boundary in boundariesList)
        {
            Line geomLine = Line.CreateBound(locationArea, locationArea + XYZ.BasisZ);
            var areaId = new ElementId(areaModel.RvtId);

            ICollection<ElementId> elementsToRotate = [];
            foreach (var seg in boundary)
            {
                elementsToRotate.Add(seg.ElementId);
            }

            ElementTransformUtils.RotateElements(Doc, elementsToRotate, geomLine, angleRad);
        }
        tx.Commit();
    }

    private void ExecuteUndoButton()
    {
        // PostCommand queues the undo command, and Revit runs it only after the current API call
        // returns, not at once.
        RevitCommandId undo = RevitCommandId.LookupCommandId("ID_EDIT_UNDO");
        Uidoc.Application.PostCommand(undo);
    }

    private void UpdateAreaListExternalOnly(IList<IList<Autodesk.Revit.DB.BoundarySegment>> boundariesList, List<CurveArray> areasList)
    {
        // Keeps a single loop, the one with the largest area from GetBoundaryArea; a tie keeps the
        // earlier loop because the comparison is strict. With no loops, or only zero-area loops,
        // an empty CurveArray is still added, so areasList grows by exactly one entry per call.
        double maxArea = 0;
        CurveArray maxAreaCurveArr = new CurveArray();
        foreach (IList<BoundarySegment> boundary in boundariesList)
        {
            var bListExpl = boundary.ToList();
            var area = GetBoundaryArea(bListExpl);
            if (area > maxArea)
            {
                CurveArray curveArr = new CurveArray();
                foreach (Autodesk.Revit.DB.BoundarySegment boundarySegment in boundary)
                {
                    Curve curve = boundarySegment.GetCurve();

                    curveArr.Append(curve);
                }
                maxArea = area;
                maxAreaCurveArr = curveArr;
            }
            
        }
        areasList.Add(maxAreaCurveArr);
    }

    // заполняется список внешних и внутренних линий, относительно каждой замкнутой области.
    private void UpdateAreaList(IList<IList<Autodesk.Revit.DB.BoundarySegment>> boundariesList, List<CurveArray> areasList)
    {
        // Unlike UpdateAreaListExternalOnly, no areas are compared: every loop gives one
        // CurveArray, in the order of the input.
        foreach (IList<BoundarySegment> boundary in boundariesList)
        {
            CurveArray curveArr = new CurveArray();
            foreach (Autodesk.Revit.DB.BoundarySegment boundarySegment in boundary)
            {
                Curve curve = boundarySegment.GetCurve();

                curveArr.Append(curve);
            }
            areasList.Add(curveArr);
        }
    }

    private List<DxfObject> AddAreaToDXF(ExportToDxf exportToDxf,
                                          Layer layerAreaFrame,
                                          Layer layerAreaBlock,
                                         List<CurveArray> areasList,
                                         Dictionary<string, string> areaParametersToExport,
                                         XYZ locationArea,
                                         XYZ TransformOriginVector,
                                         ViewPlan view,
                                         Transform transform,
                                         double angleRad,
                                         bool addToDXF = true)
    {
        // When addToDXF is true, polylines go straight into DxfFile and are not added to result.
        // Only the text objects from CreateDxfAutoAreaText are returned, so callers get the area
        // text alone.
        List<DxfObject> result = new();

        foreach (CurveArray areaBoundary in areasList)
        {
            // to rotate the view by crop box view rotatation
            LwPolyline aBL = RevitAreaEntityToCurves(exportToDxf, areaBoundary, transform, layerAreaFrame);

            if (aBL != null && addToDXF)
            {
                exportToDxf.DxfFile.AddEntity(aBL);
            }
        }

        XYZ p1 = locationArea;
        DebugInfo.DInfo(areaParametersToExport, "areaParametersToExport");
        // The area's location point is mapped into DXF coordinates by TranslatePoint1, and the
        // text block is built there on layerAreaBlock.
        var p = TranslatePoint1(p1, transform, exportToDxf);
        exportToDxf.CreateDxfAutoAreaText(areaParametersToExport, p, layerAreaBlock, 2).ForEach(result.Add);

        return result;
    }

    private LwPolyline RevitAreaEntityToCurves(ExportToDxf exportToDxf, CurveArray curves, Transform transform, Layer layerAreaFrame)
    {
        // ExportToDxf builds the polyline from the curves and the crop transform; this helper only
        // assigns the frame layer.
        var aBL = exportToDxf.CreateLineDXF(curves, transform);
        aBL.Layer = layerAreaFrame;
        return aBL;
    }

    private List<DxfObject> AddAreaToDXF_OLD(ExportToDxf exportToDxf,
                                          Layer layerAreaFrame,
                                          Layer layerAreaBlock,
                                         List<CurveArray> areasList,
                                         Dictionary<string, string> areaParametersToExport,
                                         XYZ locationArea,
                                         XYZ TransformOriginVector,
                                         ViewPlan view,
                                         Transform transform,
                                         double angleRad,
                                         bool addToDXF = true)
    {
        // Follows the same flow as AddAreaToDXF, except that each polyline is also added to
        // result, so the returned list holds both polylines and text.
        List<DxfObject> result = new();

        foreach (CurveArray areaBoundary in areasList)
        {
            LwPolyline aBL = null;

            // to rotate the view by crop box view rotatation
            aBL = exportToDxf.CreateLineDXF(areaBoundary, transform);

            aBL.Layer = layerAreaFrame;
            if (addToDXF == true)
            {
                exportToDxf.DxfFile.AddEntity(aBL);
            }

            if (aBL != null)
            {
                result.Add(aBL);
            }
        }

        XYZ p1 = locationArea;

        DebugInfo.DInfo(areaParametersToExport, "areaParametersToExport");

        XYZ p = TranslatePoint1(p1, transform, exportToDxf);
        exportToDxf.CreateDxfAutoAreaText(areaParametersToExport, p, layerAreaBlock, 2).ForEach(result.Add);

        return result;
    }

    // change transform with inverse transform in order to match revit roatated transform to dxf view
    // match viewport crop difference
    public static Vector3 TranslatePoint1(XYZ p1, Transform t1, ExportToDxf exportToDxf)
    {
        // Maps a model point into DXF space. The inverse crop transform gives coordinates relative
        // to the rotated crop, feet become centimetres, and the current MoveDxfVector is added,
        // while Z is dropped. For example, a point 1 ft right of the crop origin gives x2 = 30.48,
        // and a move X of 100 makes it 130.48.
        Transform t2 = t1.Inverse;
        XYZ p2 = TransformPoint(p1, t2);
        double x2 = UnitUtils.ConvertFromInternalUnits(p2.X, UnitTypeId.Centimeters);
        double y2 = UnitUtils.ConvertFromInternalUnits(p2.Y, UnitTypeId.Centimeters);
        double moveX = exportToDxf.MoveDxfVector.X;
        double moveY = exportToDxf.MoveDxfVector.Y;
        double newX = x2 + moveX;
        double newY = y2 + moveY;
        DebugInfo.DInfo("");
        DebugInfo.DInfo($"{x2}, {y2}, {moveX}, {moveY}"
                        + "");
        DebugInfo.DInfo($"{newX}, {newY}"
                        + "");
        return new Vector3(newX, newY, 0.0);
    }

    // Transforms a point according to the transformation.  
    internal static XYZ TransformPoint(XYZ point, Transform transform)
    {
        // Applies the transform by hand as origin + x·BasisX + y·BasisY + z·BasisZ, which gives
        // the same result as Transform.OfPoint. For example, identity bases with origin (1, 2, 0)
        // take (3, 4, 0) to (4, 6, 0).
        double x1 = point.X;
        double y1 = point.Y;
        double z1 = point.Z;

        XYZ b0 = transform.get_Basis(0);
        XYZ b1 = transform.get_Basis(1);
        XYZ b2 = transform.get_Basis(2);
        XYZ xyz = transform.Origin;

        double x2 = (x1 * b0.X + y1 * b1.X + z1 * b2.X + xyz.X);
        double y2 = (x1 * b0.Y + y1 * b1.Y + z1 * b2.Y + xyz.Y);
        double z2 = (x1 * b0.Z + y1 * b1.Z + z1 * b2.Z + xyz.Z);

        return new XYZ(x2, y2, z2);
    }

    private void TransformByRvtPosition(LwPolyline lwLine, XYZ TransformOriginVector)
    {
        // Shifts each vertex in place by the origin converted to centimetres; an origin X of 1 ft
        // moves a vertex at x = 100 to 69.52.
        foreach (LwPolylineVertex vertex in lwLine.Vertexes)
        {
            vertex.Position = TransformPosition(vertex.Position, TransformOriginVector);
        }
    }

    private double ConvertRvtUnitsToCm(double num)
    {
        return UnitUtils.ConvertFromInternalUnits(num, UnitTypeId.Centimeters);
    }

    private Vector2 TransformPosition(Vector2 dxfPos, XYZ TransformOriginVector)
    {
        return new Vector2(
            dxfPos.X - ConvertRvtUnitsToCm(TransformOriginVector.X),
            dxfPos.Y - ConvertRvtUnitsToCm(TransformOriginVector.Y));
    }

    private Vector3 TransformPosition(Vector3 dxfPos, XYZ TransformOriginVector)
    {
        // Same shift as the Vector2 overload, with Z set to 0.
        return new Vector3(
            dxfPos.X - ConvertRvtUnitsToCm(TransformOriginVector.X),
            dxfPos.Y - ConvertRvtUnitsToCm(TransformOriginVector.Y),
            0);
    }

    private double GetBoundaryArea(List<BoundarySegment> polygon)
    {
        // Returns the enclosed plan area in square feet. Each curve is tessellated into points,
        // all points are shifted so every Y is non-negative, the first point is repeated to close
        // the ring, and the absolute trapezoid sum makes the loop direction irrelevant. The shift
        // leaves the area of a closed ring unchanged.
        IList<Autodesk.Revit.DB.XYZ> vertices = new List<Autodesk.Revit.DB.XYZ>();
        foreach (BoundarySegment bl in polygon)
        {
            foreach (var point in bl.GetCurve().Tessellate())
            {
                vertices.Add(point);
            }
        }

        IList<Autodesk.Revit.DB.XYZ> newVertices = new List<Autodesk.Revit.DB.XYZ>();

        // An empty loop gives no vertices, and First then throws InvalidOperationException.
        var firstPoint = vertices.First();
        foreach (var vert in vertices)
        {
            if (vert.Y < firstPoint.Y)
                firstPoint = vert;
        }

        var offSet = Math.Abs(firstPoint.Y);
        foreach (var vert in vertices)
        {
            newVertices.Add(new Autodesk.Revit.DB.XYZ(vert.X, vert.Y + offSet, vert.Z));
        }
        var s = newVertices.ElementAt(0);
        newVertices.Add(new Autodesk.Revit.DB.XYZ(s.X, s.Y, s.Z));
        Autodesk.Revit.DB.XYZ[] array = newVertices.ToArray();

        double sum = 0.0;

        // Unit square tessellated as (0,0), (1,0), (1,1), (0,1) and closed at (0,0): only the edge
        // from (1,1) to (0,1) contributes, (0 - 1) × (1 + 1) / 2 = -1, so the area is 1. Points
        // repeated where consecutive curves meet add zero-width terms.
        for (int i = 0; i < (array.Length - 1); i++)
        {
            sum += ((array[i + 1].X - array[i].X) * (array[i + 1].Y + array[i].Y) / 2);
        }
        return Math.Abs(sum);
    }

    private void UpdateAdditionalFloors(Dictionary<string, string> aAreaFloorProperties, List<AAreaPlanModel> dependedPlans)
    {
        // Appends each dependent plan's floor name, and its elevation except for TelAviv, to fixed
        // keys of the floor dictionary as "#value;". An entry "1" with dependent floors 2 and 3
        // becomes "1#2;#3;". Reading a key the dictionary lacks throws KeyNotFoundException.
        string representItemName = "#";
        foreach (var plan in dependedPlans)
        {
            var projMuniType = GetProjMuniType();
            switch (projMuniType)
            {
                case AAreaProjMuniType.Common:
                    var areaFloorPropOneCommon = plan.AttachedData as AreaPlanCommonModel;
                    aAreaFloorProperties["0.06"] = string.Format("{0}{1}{2};", aAreaFloorProperties["0.06"], representItemName, areaFloorPropOneCommon.FloorName);
                    aAreaFloorProperties["0.57"] = string.Format("{0}{1}{2};", aAreaFloorProperties["0.57"], representItemName, areaFloorPropOneCommon.Elevation);
                    break;
                case AAreaProjMuniType.Jerusalem:
                    var areaFloorPropOneJerusalem = plan.AttachedData as AreaPlanJerusalemModel;
                    aAreaFloorProperties["0.04"] = string.Format("{0}{1}{2};", aAreaFloorProperties["0.04"], representItemName, areaFloorPropOneJerusalem.FloorName);
                    aAreaFloorProperties["0.57"] = string.Format("{0}{1}{2};", aAreaFloorProperties["0.57"], representItemName, areaFloorPropOneJerusalem.Elevation);
                    break;
                case AAreaProjMuniType.TelAviv:
                    var areaFloorPropOneTelAviv = plan.AttachedData as AreaPlanTelAvivModel;
                    aAreaFloorProperties["0.06"] = string.Format("{0}{1}{2};", aAreaFloorProperties["0.06"], representItemName, areaFloorPropOneTelAviv.UpdateFloorNameByFloorNum());
                    break;
            }
        }
    }

    private Vector2 GetViewportCenter(ViewPlan view)
    {
        // Midpoint of the crop box's Min and Max in the crop box's own coordinates and internal
        // units; no transform or unit conversion is applied.
        var maxPoint = view.CropBox.Max;
        var minPoint = view.CropBox.Min;
        Vector2 viewportCenter = new Vector2((minPoint.X + maxPoint.X) / 2, (minPoint.Y + maxPoint.Y) / 2);
        return viewportCenter;
    }

    /// <summary>
    /// Create Area and Floor viewports on dxf file.
    /// </summary>
    /// <param name="exportToDxf"></param>
    /// <param name="viewport"></param>
    /// <param name="view"></param>
    /// <returns></returns>
    private AAreaPlanModel ViewportToDxf(ExportToDxf exportToDxf, Viewport viewport, ViewPlan view)
    {
        // Symbol height for Common and TelAviv; the Jerusalem branch computes its own.
        double symbolHeight = 50;
        //find relevant AreaModel
        AAreaPlanModel areaPlanModel;
        List<AAreaPlanModel> dependedPlans = [];
        // PlanManager maps the view to its plan model and lists the dependent plans whose data is
        // merged into this floor's symbol; it is disposed before drawing starts.
        using (PlanManager PlanMngr = new(Uidoc, Browser, Project))
        {
            areaPlanModel = PlanMngr.ElementToModel(view);
            dependedPlans = PlanMngr.GetDependedPlans(areaPlanModel);
        }
        AAreaProjMuniType projMuniType = GetProjMuniType();
        switch (projMuniType)
        {
            case AAreaProjMuniType.Common:
                AreaCodeCollCommonModel codesCommon = AAreaBrowserVM.CodesCommon;
                string LayNameProjectFrameCommon = codesCommon.LayNameFloorFrame;
                string LayNameAreaFrameCommon = codesCommon.LayNameAreaFrame;
                string LayNameFloorBlockCommon = codesCommon.LayNameFloorBlock;
                string LayNameAreaBlockCommon = codesCommon.LayNameAreaBlock;

                // A view whose data belongs to another municipality stops this viewport with the
                // validation message, which ViewportsToDxf reports before going on.
                if (!ValidateViewTypeByMuni(areaPlanModel, AAreaProjMuniType.Common, areaPlanModel.AttachedData, out string msgCom))
                    throw new Exception(msgCom);
                
                var areaFloorPropOneCommon = areaPlanModel.AttachedData as AreaPlanCommonModel;
                var aAreaFloorPropertiesCommon = areaFloorPropOneCommon.GetPropAsDic();
                UpdateAdditionalFloors(aAreaFloorPropertiesCommon, dependedPlans);


                // The order within each branch: the floor frame returns the extents vector, both
                // centres are recorded, the floor symbol is placed, and only then is the move
                // vector updated from those extents. AreasToDxf reads that move vector afterwards.
                Vector2 addToExportExtents = exportToDxf.CreateFloorFrameOnDxf(viewport, LayNameProjectFrameCommon, symbolHeight);
                exportToDxf.LastViewportCenter = exportToDxf.GetViewportCenterOnDxf(viewport);
                exportToDxf.LastViewCenter = GetViewportCenter(view);
                exportToDxf.AddFloorSymbol(aAreaFloorPropertiesCommon, LayNameFloorBlockCommon, view, viewport, symbolHeight);
                exportToDxf.UpdateMoveDxfVector(viewport, view, addToExportExtents);

                break;
            case AAreaProjMuniType.Jerusalem:
                AreaCodeCollJerusalemModel codesJerusalem = AAreaBrowserVM.CodesJerusalem;

                string LayNameFloorFrameJerusalem = codesJerusalem.LayNameFloorFrame;
                string LayNameAreaFrameJerusalem = codesJerusalem.LayNameAreaFrame;
                string LayNameFloorBlockJerusalem = codesJerusalem.LayNameFloorBlock;
                string LayNameAreaBlockJerusalem = codesJerusalem.LayNameAreaBlock;

                if (!ValidateViewTypeByMuni(areaPlanModel, AAreaProjMuniType.Jerusalem, areaPlanModel.AttachedData, out string msg))
                    throw new Exception(msg);

                var areaFloorPropJerusalem = areaPlanModel.AttachedData as AreaPlanJerusalemModel;
                var aAreaFloorPropertiesJerusalem = areaFloorPropJerusalem.GetPropAsDicJerusalem();
                UpdateAdditionalFloors(aAreaFloorPropertiesJerusalem, dependedPlans);


                Vector2 vec = exportToDxf.CreateFloorFrameOnDxf(viewport, LayNameFloorFrameJerusalem, symbolHeight);
                // need to compare between centers    
                exportToDxf.LastViewportCenter = exportToDxf.GetViewportCenterOnDxf(viewport);
                exportToDxf.LastViewCenter = GetViewportCenter(view);

                // The Jerusalem floor symbol scales with the export scale as 400 × scale / 100, so
                // scale 50 gives 200 and scale 100 gives 400; a scale of zero throws in
                // GetMultiplier.
                double symbolHeightJerusalem = 400;
                symbolHeightJerusalem = symbolHeightJerusalem * GetMultiplier(exportToDxf.Scale);
                exportToDxf.AddFloorSymbol(aAreaFloorPropertiesJerusalem, LayNameFloorBlockJerusalem, view, viewport, symbolHeightJerusalem);
                exportToDxf.UpdateMoveDxfVector(viewport, view, vec);

                break;
            case AAreaProjMuniType.TelAviv:
                AreaCodeCollTelAvivModel codesTelAviv = AAreaBrowserVM.CodesTelAviv;

                string LayNameFloorFrameTelAviv = codesTelAviv.LayNameFloorFrame;
                string LayNameAreaFrameTelAviv = codesTelAviv.LayNameAreaFrame;
                string LayNameFloorBlockTelAviv = codesTelAviv.LayNameFloorBlock;
                string LayNameAreaBlockTelAviv = codesTelAviv.LayNameAreaBlock;

                if (!ValidateViewTypeByMuni(areaPlanModel, AAreaProjMuniType.TelAviv, areaPlanModel.AttachedData, out string msg1))
                    throw new Exception(msg1);

                var areaFloorPropOneTelAviv = areaPlanModel.AttachedData as AreaPlanTelAvivModel;
                var aAreaFloorPropertiesTelAviv = areaFloorPropOneTelAviv.GetPropAsDic();
                UpdateAdditionalFloors(aAreaFloorPropertiesTelAviv, dependedPlans);

                Vector2 addToExportExtentsTelAviv = exportToDxf.CreateFloorFrameOnDxf(viewport, LayNameFloorFrameTelAviv, symbolHeight);

                exportToDxf.LastViewportCenter = exportToDxf.GetViewportCenterOnDxf(viewport);
                exportToDxf.LastViewCenter = GetViewportCenter(view);
                exportToDxf.AddFloorSymbol(aAreaFloorPropertiesTelAviv, LayNameFloorBlockTelAviv, view, viewport, symbolHeight);
                exportToDxf.UpdateMoveDxfVector(viewport, view, addToExportExtentsTelAviv);
                break;
        }


        return areaPlanModel;
    }

    /// <summary>
    /// Divides by 100.0 so the result is computed in floating point: scale 75 gives 0.75 instead of
    /// the 0 that integer division would give.
    /// </summary>
    private double GetMultiplier(int scale)
    {
        if (scale == 0)
            throw new Exception("Project scale is equal to zero. Cant devide by zero.");
        return (scale / 100.0);
    }



    private bool ValidateViewTypeByMuni(AAreaPlanModel areaPlanModel, AAreaProjMuniType projMuniType, object areaPlanObj, out string msg)
    {
        // Returns false only when the data is one of the three plan types and its municipality
        // differs from projMuniType. In those branches msg is filled even when the result is true,
        // and data of any other type passes with an empty message.
        msg = string.Empty;

        bool ans = true;
        if (areaPlanObj is AreaPlanTelAvivModel)
        {
            if (projMuniType != AAreaProjMuniType.TelAviv)
                ans = false;
            msg = $"View {areaPlanModel.Name} doesnt comply with Municipolitz {projMuniType}";
        }
        else if (areaPlanObj is AreaPlanJerusalemModel)
        {
            if (projMuniType != AAreaProjMuniType.Jerusalem)
                ans = false;
            msg = $"View {areaPlanModel.Name} doesnt comply with Municipolitz {projMuniType}";
        }
        else if (areaPlanObj is AreaPlanCommonModel)
        {
            if (projMuniType != AAreaProjMuniType.Common)
                ans = false;
            msg = $"View {areaPlanModel.Name} doesnt comply with Municipolitz {projMuniType}";
        }

        return ans;
    }

    private void PrepareViewToExport(ViewPlan viewAreaPlan)
    {
        // Crop-box visibility, crop activation and the hidden-line display style are committed in
        // one transaction, so these settings stay changed in the document after export. A failure
        // setting the display style is swallowed, so the crop changes are still committed.
        using (Transaction tx = new(Doc, "Update Element"))
        {
            tx.Start();
            if (viewAreaPlan.CropBoxVisible == false)
            {
                viewAreaPlan.CropBoxVisible = true;
            }
            if (viewAreaPlan.CropBoxActive == false)
            {
                viewAreaPlan.CropBoxActive = true;
            }
            try
            {
                if (viewAreaPlan.DisplayStyle != DisplayStyle.HLR)
                {
                    viewAreaPlan.DisplayStyle = DisplayStyle.HLR;
                }
            }
            catch { }
            tx.Commit();
        }
    }

    private void CreateDat(string sheetName)
    {
        // Common and Jerusalem projects get a .dat header file. TelAviv projects get none, and the
        // step still counts as successful.
        AAreaProjMuniType projMuniType = GetProjMuniType();
        switch (projMuniType)
        {
            case AAreaProjMuniType.Common:
                CreateDatHelper(sheetName);
                break;
            case AAreaProjMuniType.Jerusalem:
                CreateDatHelper(sheetName);
                break;
            case AAreaProjMuniType.TelAviv:
                break;
        }
    }

    private void CreateDatHelper(string sheetName)
    {
        string path = GetOutputPath();
        string fileName = GetOutputFileName(sheetName, "dat");
        string fileContent = string.Empty;
        // The project scale is parsed from text, so a non-numeric value throws here and
        // ExportSheetToRobot skips the rest of the sheet. The header writes one tenth of the
        // scale; scale 100 gives SCALE=10.
        int projectScale = int.Parse((Project.AttachedData as ProjBaseModel).Scale);
        fileContent += string.Format("#HEADER#;A-AREA--{0},LEN=CM,CURRENCY=NIS,SCALE={1},AREA=M2\n",
            HostApp.AppSettings.AppNameForDat, projectScale * 0.1);
        string pathToWrite = Path.Combine(path, fileName);
        try
        {
            // The file holds only the header line. A write failure retries once in the fallback
            // folder, and a second failure propagates.
            File.WriteAllText(pathToWrite, fileContent);

        }
        catch (Exception)
        {
            pathToWrite = Path.Combine(GetAlternativeExportDir(), fileName);
            File.WriteAllText(pathToWrite, fileContent);
        }
    }

    private void CreateZip()
    {
    }

    private void CreateDwfx(ViewSheet sheet)
    {
        // This method should be MT since InvokeDispatcher and DwfxExport takes a lot of time
        HostApp.ABrowserVM.UpdateProgressBar($"Exporting {sheet.Name} drawing as DWFX...", true, false, true);

        ExportDWFData expData = new("dwfx");

        Transaction trans = new(Doc, "ExportSheets");
        trans.Start();

        // Options come from a new ExportDWFData for the dwfx format, with crop boxes forced
        // visible to match PrepareViewToExport.
        DWFXExportOptions exportOption = new()
        {
            ExportObjectData = expData.ExportObjectData,
            ExportingAreas = expData.ExportAreas,
            MergedViews = expData.ExportMergeFiles,
            ImageFormat = expData.ImageFormat,
            ImageQuality = expData.ImageQuality,
            CropBoxVisible = true
        };

        // The view set holds only this sheet, so each call writes one DWFX named like the sheet's
        // other output files.
        ViewSet viewSet = [];
        viewSet.Insert(sheet);

        string fileName = GetOutputFileName(sheet.Name, "dwfx");
        try
        {
            Doc.Export(GetOutputPath(), fileName, viewSet, exportOption);
        }
        catch (Exception)
        {
            string dwfxFullPath = Path.Combine(GetAlternativeExportDir(), fileName);
            Doc.Export(dwfxFullPath, fileName, viewSet, exportOption);
        }

        trans.Commit();

        HostApp.ABrowserVM.UpdateProgressBar($"Exporting {sheet.Name} drawing as DWFX...", false, false, true);
    }

    private int ValidateViewportsScale(List<Viewport> areaPlanViewports)
    {
        // Returns -1 for an empty list. Otherwise it compares the integer mean of the plan scales
        // with the first scale: 100 and 100 give 100, while 50 and 100 give a mean of 75 and
        // return -1. Viewports whose view is not a ViewPlan are left out of the mean.
        if (areaPlanViewports.Count == 0)
        {
            return -1;
        }
        List<int> scales = [];
        foreach (Viewport port in areaPlanViewports)
        {
            ViewPlan viewArea = Doc.GetElement(port.ViewId) as ViewPlan;
            if (viewArea != null)
            {
                scales.Add(viewArea.Scale);
            }
        }
        int sum = scales.Sum();
        int count = scales.Count();
        // A mix such as 100, 50, 150 has a mean of 100, equal to the first scale, and passes with
        // 100.
        if (sum / count != scales.First())
        {
            return -1;
        }
        else
        {
            return scales.First();
        }
    }


    private AAreaProjMuniType GetProjMuniType()
    {
        // Data of none of the three project types, null included, keeps the Common default.
        AAreaProjMuniType projMuniType = AAreaProjMuniType.Common;
        var data = Project.AttachedData as ProjBaseModel;
        if (data is ProjCommonModel) projMuniType = AAreaProjMuniType.Common;
        else if (data is ProjJerusalemModel) projMuniType = AAreaProjMuniType.Jerusalem;
        else if (data is ProjTelAvivModel) projMuniType = AAreaProjMuniType.TelAviv;
        return projMuniType;
    }

    private void OpenFolder()
    {
        // Recomputes the output path, falls back to the fixed folder when that path does not
        // exist, and opens the folder in Explorer only when the OpenDirectoryAfterExport setting
        // is on.
        string dirData = GetOutputPath();
        DirectoryInfo dir = new(dirData);
        if (!dir.Exists)
        {
            dirData = GetAlternativeExportDir();
        }

        if(HostApp.AppSettings.OpenDirectoryAfterExport)
        {
            Process.Start("explorer", dirData);
        }
    }

    private List<Viewport> GetAreaPlansViewports(ViewSheet sheet)
    {
        // Keeps viewports that show an area plan of the project's own area scheme. Elements that
        // are not viewports, views that are not plans, and area plans of other schemes are skipped
        // without a message.
        List<Viewport> viewportsList = [];

        ICollection<ElementId> viewPortListTmp = sheet.GetAllViewports();
        foreach (var item in viewPortListTmp)
        {
            Viewport viewPort = Doc.GetElement(item) as Viewport;
            if (viewPort != null)
            {
                var planView = Doc.GetElement(viewPort.ViewId) as ViewPlan;
                if (planView != null)
                {
                    if (planView.ViewType == ViewType.AreaPlan
                        && planView.AreaScheme.Id == GetProjectElem().Id)
                    {
                        viewportsList.Add(viewPort);
                    }
                }
            }
        }
        return viewportsList;
    }

    private List<ViewPlan> GetAreaPlans(ViewSheet sheet)
    {
        // Same filter as GetAreaPlansViewports, but returns the plan views instead of their
        // viewports.
        List<ViewPlan> areaPlansList = new List<ViewPlan>();

        ICollection<ElementId> viewPortListTmp = sheet.GetAllViewports();
        foreach (var item in viewPortListTmp)
        {
            Viewport viewPort = Doc.GetElement(item) as Viewport;
            if (viewPort != null)
            {
                var planView = Doc.GetElement(viewPort.ViewId) as ViewPlan;
                if (planView != null)
                {
                    if (planView.ViewType == ViewType.AreaPlan
                        && planView.AreaScheme.Id == GetProjectElem().Id)
                    {
                        areaPlansList.Add(planView);
                    }
                }
            }
        }
        return areaPlansList;
    }

    private AreaScheme GetProjectElem()
    {
        // Project.RvtId is read as the id of an AreaScheme; if the element is of any other type,
        // the result is null.
        ElementId id = new ElementId(Project.RvtId);
        return Doc.GetElement(id) as AreaScheme;
    }

    #region [path]
    private string GetOutputFileName(string sheetName, string ext)
    {
        // Builds "(title) - scheme - sheet.ext" with ".rvt" removed from both names. Title
        // "Model.rvt", scheme "Scheme", sheet "A1" and ext "dxf" give "(Model) - Scheme - A1.dxf".
        // The sheet name is used as it is.
        string filetype = string.Empty;
        string fileDocTitle = Doc.Title.Replace(".rvt", "");
        string projNameElem = GetProjectElem().Name.Replace(".rvt", "");
        return $"({fileDocTitle}) - {projNameElem} - {sheetName}" + filetype + "." + ext;
    }

    private string GetOutputPath(bool isShowErrMsg = true)
    {
        // The default folder is C:\ followed by the app name and a folder named year.month.day
        // from the local date, with no zero padding. With ExportToProjLocation the .rvt file's
        // folder is used; for a document that was never saved PathName is empty, and FileInfo
        // throws to the caller.
        var dateTime = DateTime.Now;
        var dateTimeDirName = $"{dateTime.Year}.{dateTime.Month}.{dateTime.Day}";
        string path;
        string pathUser = $"C:\\{HostApp.AppSettings.AppName}\\{dateTimeDirName}";
        string exportPath = pathUser;

        if (HostApp.AppSettings.ExportToProjLocation)
        {
            FileInfo rvtFile = new(UiDoc.Document.PathName);
            exportPath = rvtFile.Directory.FullName;
        }
        else
        {
            // The configured export folder is created if missing before the URL check runs.
            DirectoryInfo userDir = new(HostApp.AppSettings.ExportPath);
            if (!userDir.Exists)
            {
                userDir.Create();
            }
            exportPath = userDir.FullName;
        }


        // Only a URL-like path is replaced, by the dated default folder, which is created if
        // needed and announced when isShowErrMsg is true. Every call here uses the default true,
        // so each call on a URL-like setting shows the message again.
        if (IsLocalPath(exportPath))
        {
            path = exportPath;
        }
        else
        {
            path = pathUser;
            DirectoryInfo dir = new(path);
            if (!dir.Exists)
            {
                dir.Create();
            }
            if (isShowErrMsg)
            {
                var msg = $"Specified Export Path is Wrong. Using '" + path + "' as Default.";
                LogSrv.Instance.Warn(msg);
                RvtMsgService.Instance.ShowMessage(msg);
            }
        }
        return path;
    }

    /// <summary>
    /// Returns true unless the string contains an http, https or ftp scheme prefix; null or
    /// empty gives false.
    /// </summary>
    private bool IsLocalPath(string path)
    {
        bool ans = false;
        if (string.IsNullOrEmpty(path))
            return ans;
        Regex urlCheck = new Regex(@"((http|ftp|https):\/\/)");
        if(urlCheck.Matches(path).Count == 0)
            ans = true;
        return ans;
    }
    #endregion
    #endregion
}
