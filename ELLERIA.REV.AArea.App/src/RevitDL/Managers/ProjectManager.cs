/*
 * Builds one project model for each area scheme in the Revit document, keeps its per-scheme
 * settings in document storage, and hands per-project work to the plan, sheet and export managers.
 * RefreshAll collects the area schemes and turns each into an AAreaProjectModel. Each model gets
 * its settings from GetSavedProjData and its error flag from ValidateProjectModelData. Plans and
 * sheets are loaded for error-free models, and then every model is added to the browser
 * collection. Saved settings are looked up in DataStoreVer2, then DataStoreVer1_2, then the old
 * DataStoreVer1 field list; in the first two the XML's leading text selects the model class.
 * Helper managers are created for each call and released by using blocks.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ELLERIA.REV.AArea.App.Data;
using ELLERIA.REV.AArea.App.Data.Models;
using ELLERIA.REV.AArea.App.RevitDL.RevitElementData;
using ELLERIA.REV.AArea.App.RevitIE.Managers;
using ELLERIA.REV.AArea.App.Services;
using ELLERIA.REV.AArea.App.ViewModels;
using ELLERIA.REV.AArea.App.Views;

namespace ELLERIA.REV.AArea.App.RevitDL.Managers
{
    public class ProjectManager : BaseManager, IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// disposing is true when called from Dispose and false when called from the finalizer. The
        /// managed release step is skipped during finalization because other managed objects may
        /// already have been collected by then.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
            ReleaseUnmanagedResources();
        }
        private void ReleaseUnmanagedResources()
        {

        }
        private void ReleaseManagedResources()
        {

        }
        ~ProjectManager()
        {
            Dispose(false);
        }
        public ProjectManager(UIDocument uidoc, AAreaBrowserVM browser) : base(uidoc, browser)
        {

        }

        #region Fat methods

        /// <summary>
        /// Models are built for every area scheme before any plan or sheet work begins, so the
        /// progress bar can name each scheme as it is processed.
        /// </summary>
        public void RefreshAll()
        {
            try
            {
                List<Element> areaSchemeList = GetAreaSchemeElements();
                //
                var modelsList = this.ElementsToModels(areaSchemeList);
                //
                foreach (var model in modelsList)
                {
                    Browser.UpdateProgressBar(
                        $"{Properties.Resources.RVT_HTTP_004}{model.Name}{Properties.Resources.RVT_HTTP_006}",
                        true, false, true);
                    //
                    if (model.IsHasError == false)
                    {
                        // A model flagged with an error keeps empty plan and sheet collections
                        // because neither manager runs for it. It is still added to the browser
                        // below.
                        using (var planManager = new PlanManager(Uidoc, Browser, model))
                        {
                            planManager.RefreshAll();
                        }
                        using (var sheetManager = new SheetManager(Uidoc, Browser, model))
                        {
                            sheetManager.RefreshAll();
                        }
                    }
                }
                //
                modelsList.ForEach(x =>
                {
                    // Models reach the browser only after all plan and sheet loading has finished.
                    // An exception thrown earlier skips this step, so none of the models are
                    // added.
                    Browser.AAreaProjColl.Add(x);
                });
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the stack trace is not kept.
                LogSrv.Instance.Error($"{nameof(RefreshAll)}: {ex.Message}");
                Browser.UpdateProgressBar(Properties.Resources.RVTDLG_SRFRACT_004, false, false, true);
            }
            // Runs on both the normal and the exception path and leaves the progress bar in its
            // finished state.
            Browser.UpdateProgressBar(Properties.Resources.RVTDLG_SRFRACT_004, false, false, true);
        }

        /// <summary>
        /// Uses the project's plan manager for the clearing; what gets cleared is decided by
        /// PlanManager.ClearAll.
        /// </summary>
        public void ClearPlanAll(AAreaProjectModel project)
        {
            using (var planManager = new PlanManager(Uidoc, Browser, project))
            {
                planManager.ClearAll();
            }
        }

        /// <summary>
        /// The scheme's model is rebuilt from stored data on every call, so validation reflects the
        /// current saved settings. If those settings are invalid, the problem is logged and shown
        /// to the user, and no area is touched.
        /// </summary>
        public void UpdateMultipleAreas(AreaScheme scheme, ViewPlan viewPlan, List<Area> areas)
        {
            var model = ElementToModel(scheme);
            if (model.IsHasError)
            {
                var message = string.Format(Properties.Resources.RVT_EXC_003, scheme.Name);
                LogSrv.Instance.Error(message);
                RvtMsgService.Instance.ShowError(message);
                return;
            }
            using (var planManager = new PlanManager(Uidoc, Browser, model))
            {
                planManager.UpdateMultipleAreas(viewPlan, areas);
            }
        }

        #endregion

        #region Refresh project

        /// <summary>
        /// Both collections are emptied first because the managers' RefreshAll methods append to
        /// them (SheetManager.RefreshAll adds to AAreaSheetsColl). Without clearing, a second
        /// refresh would list every plan and sheet twice.
        /// </summary>
        public void RefreshProject(AAreaProjectModel project)
        {
            project.AAreaPlansColl.Clear();
            project.AAreaSheetsColl.Clear();
            using (var planManager = new PlanManager(Uidoc, Browser, project))
            {
                planManager.RefreshAll();
            }
            using (var sheetManager = new SheetManager(Uidoc, Browser, project))
            {
                sheetManager.RefreshAll();
            }
        }
        #endregion

        #region Export project

        /// <summary>
        /// ExportManager receives this ProjectManager as well as the project, so the export can
        /// call back into it.
        /// </summary>
        public void ExportProject(AAreaProjectModel project)
        {
            using (var expManager = new ExportManager(Uidoc, Browser, this, project))
            {
                expManager.Export();
            }
        }

        public void ExportSheet(AAreaProjectModel project, AAreaSheetModel sheet)
        {
            using (var expManager = new ExportManager(Uidoc, Browser, this, project))
            {
                expManager.ExportSheet(sheet);
            }
        }
        #endregion

        #region Project Data methods
        /// <summary>
        /// GetSavedProjData first loads the stored settings into AttachedData and returns their
        /// type. The dialog may change both. On OK, the attached model is serialized as the class
        /// for the chosen type and written to DataStoreVer2 under the scheme id. After a cancel
        /// nothing is written, though AttachedData still holds whatever the load placed there.
        /// </summary>
        public void SetProjData(AAreaTreeItemModel treeItemModel)
        {
            var muniType = this.GetSavedProjData(treeItemModel);

            //
            UpdateProjData(treeItemModel);
            //
            if (ShowProjSetDialog(treeItemModel, ref muniType))
            {
                //
                var xmlData = string.Empty;
                // The chosen type selects the class used for serialization. For example, if the
                // user switches to Jerusalem, the data is serialized as ProjJerusalemModel.
                switch (muniType)
                {
                    case AAreaProjMuniType.Common:
                        xmlData = BaseXmlProvider.XmlSerialize(treeItemModel.AttachedData as ProjCommonModel);
                        DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, xmlData);
                        break;
                    case AAreaProjMuniType.Jerusalem:
                        //
                        xmlData = BaseXmlProvider.XmlSerialize(treeItemModel.AttachedData as ProjJerusalemModel);
                        DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, xmlData);
                        break;

                    case AAreaProjMuniType.TelAviv:
                        //
                        xmlData = BaseXmlProvider.XmlSerialize(treeItemModel.AttachedData as ProjTelAvivModel);
                        DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, xmlData);
                        break;
                    // For a type outside the three known ones, xmlData stays empty.
                    default:
                        break;
                }

                DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, xmlData);
            }
        }

        /// <summary>
        /// Reads the old DataStoreVer1 XML, which holds a list of key/value fields plus a type. It
        /// copies the recognised keys into a new model of the matching class and attaches that
        /// model to the project. It returns true whenever old data exists, even if the type matches
        /// no case and nothing is attached, and false when no old data is stored.
        /// </summary>
        private bool SetByOldData(AAreaProjectModel project)
        {
            string xmlData = DataStoreVer1.GetData(Doc, project.RvtId);
            if (!string.IsNullOrEmpty(xmlData))
            {
                //
                MyDataFields data = BaseXmlProvider.XmlDeSerialize<MyDataFields>(xmlData);
                List<MyDataField> myDataFields = data.MyData;
                AppMuniType muniType = data.MuniType;

                // Each old AppMuniType value maps to one model class. Any other value leaves
                // AttachedData as it was.
                switch (muniType)
                {
                    case AppMuniType.Common:
                        ProjCommonModel projModel = new ProjCommonModel();
                        //
                        var ProjNum = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_003);
                        // Every field is looked up by its resource key, and a missing key leaves
                        // the model's default. Numeric values are converted to text; for example,
                        // a stored int 12 becomes "12".
                        if (ProjNum != null)
                            projModel.ProcessNum = ProjNum.GetDataAsInt32().ToString();
                        //
                        var date = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_004);
                        if (date != null)
                            projModel.Date = date.GetDataAsDate();
                        //
                        var version = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_005);
                        if (version != null)
                        {
                            projModel.Version = version.GetDataAsInt32().ToString();
                        }
                        //
                        var settlement = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_006);
                        if (settlement != null)
                        {
                            projModel.Settlement = settlement.GetDataAsString();
                        }
                        //
                        var gush = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_007);
                        if (gush != null)
                        {
                            projModel.Gush = gush.GetDataAsString();
                        }
                        //
                        var helka = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_008);
                        if (helka != null)
                        {
                            projModel.Helka = helka.GetDataAsString();
                        }
                        //
                        var migrash = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_009);
                        if (migrash != null)
                        {
                            projModel.Migrash = migrash.GetDataAsString();
                        }
                        //
                        var plan = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_010);
                        if (plan != null)
                        {
                            projModel.Plan = plan.GetDataAsString();
                        }
                        //
                        var name = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_011);
                        if (name != null)
                        {
                            projModel.EditorName = name.GetDataAsString();
                        }
                        //
                        var certifiedLicense = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_012);
                        if (certifiedLicense != null)
                        {
                            projModel.EditorLicNumber = certifiedLicense.GetDataAsString();
                        }
                        //
                        var planArea = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_014);
                        // LotArea is converted with double.ToString, which follows the current
                        // culture, so 12.5 becomes "12,5" under a comma-decimal culture.
                        if (planArea != null)
                            projModel.LotArea = planArea.GetDataAsDouble().ToString();
                        //
                        var scale = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_013);
                        if (scale != null)
                        {
                            projModel.Scale = scale.GetDataAsInt32().ToString();
                        }
                        // The new model replaces any AttachedData the project held before.
                        project.AttachedData = projModel;
                        break;
                    case AppMuniType.Jerusalem:
                        //
                        ProjJerusalemModel projJerusalemModel = new ProjJerusalemModel();
                        // As for the common type, a missing key keeps the model's default value.
                        var projNameJ = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_015);
                        if (projNameJ != null)
                            projJerusalemModel.ProjName = projNameJ.GetDataAsString();
                        var elevationJ = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_016);
                        if (elevationJ != null)
                            projJerusalemModel.Elevation = elevationJ.GetDataAsString();
                        var lotAreaJ = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_014);
                        if (lotAreaJ != null)
                            projJerusalemModel.LotArea = lotAreaJ.GetDataAsDouble().ToString();
                        var scaleJ = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_013);
                        if (scaleJ != null)
                            projJerusalemModel.Scale = scaleJ.GetDataAsInt32().ToString();
                        var buildingHeightJ = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_017);
                        if (buildingHeightJ != null)
                            projJerusalemModel.BuildingHeight = buildingHeightJ.GetDataAsString();
                        var coordinateXJ = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_018);
                        if (coordinateXJ != null)
                            projJerusalemModel.CoordinateX = coordinateXJ.GetDataAsString();
                        var coordinateYJ = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_019);
                        if (coordinateYJ != null)
                            projJerusalemModel.CoordinateY = coordinateYJ.GetDataAsString();
                        project.AttachedData = projJerusalemModel;
                        break;
                    case AppMuniType.TelAviv:
                        //
                        ProjTelAvivModel projTelAvivModel = new ProjTelAvivModel();
                        // Only the scale field is carried over for this type; the new model's
                        // other fields keep their defaults.
                        var scaleTA = RvtElementData.GetDataFieldByKey(myDataFields, Properties.Resources.RVT_DATA_KEY_013);
                        if (scaleTA != null)
                            projTelAvivModel.Scale = scaleTA.GetDataAsInt32().ToString();
                        project.AttachedData = projTelAvivModel;
                        break;
                }
                // true here means old data was found, not that every field was present.
                return true;
            }
            return false;
        }

        private void UpdateProjData(AAreaTreeItemModel model)
        {
        }


        /// <summary>
        /// Hosts the settings view inside a HostForm and shows it modally, owned by
        /// HostApp.RvtNativeWindow. The view model starts from the current type and attached data.
        /// Only on OK are the edited data and type copied back and the error flag cleared, so after
        /// a cancel the caller's item and muniType are unchanged.
        /// </summary>
        private bool ShowProjSetDialog(AAreaTreeItemModel treeItemModel, ref AAreaProjMuniType muniType)
        {
            //
            HostForm hostPal = new HostForm();
            ProjSettingsView settingsView = new ProjSettingsView();
            ProjSettingsVM dataCtx = new ProjSettingsVM(hostPal);

            // Set the Model into the View's data context
            dataCtx.MuniType = muniType;
            dataCtx.AttachedData = treeItemModel.AttachedData;
            settingsView.DataContext = dataCtx;
            hostPal.eHost.Child = settingsView;
            hostPal.Height = 550;
            hostPal.Width = 450;

            hostPal.Text = Properties.Resources.RVT_PROJSET_011;

            // ShowDialog blocks until the form closes. The outcome is read from the view model's
            // DialogResult rather than from the form's return value.
            hostPal.ShowDialog(HostApp.RvtNativeWindow);
            if (dataCtx.DialogResult == DialogResult.OK)
            {
                treeItemModel.AttachedData = dataCtx.AttachedData;
                muniType = dataCtx.MuniType;
                treeItemModel.IsHasError = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies settings from DataStoreVer1_2 into DataStoreVer2, but only when DataStoreVer2
        /// holds nothing for the scheme, so repeated calls do nothing once the copy exists. The
        /// leading text of the XML selects the class to load into AttachedData. Text matching none
        /// of the three prefixes is still copied across but leaves AttachedData unchanged.
        /// </summary>
        private void TryToUpdateProjDataFix1(AAreaTreeItemModel treeItemModel)
        {
            string xmlData = DataStoreVer2.GetData(Doc, treeItemModel.RvtId);
            if (String.IsNullOrEmpty(xmlData))
            {
                var tempData = DataStoreVer1_2.GetDataFix1(Doc, treeItemModel.RvtId, Properties.Resources.RVT_DATA_FIX_001);
                if (!String.IsNullOrEmpty(tempData))
                {
                    xmlData = tempData;
                    //
                    if (xmlData.StartsWith(Properties.Resources.PROJ_FIX_CMN))
                    {
                        treeItemModel.AttachedData = BaseXmlProvider.XmlDeSerialize<ProjCommonModel>(xmlData);
                    }
                    else if (xmlData.StartsWith(Properties.Resources.PROJ_FIX_JRS))
                    {
                        treeItemModel.AttachedData = BaseXmlProvider.XmlDeSerialize<ProjJerusalemModel>(xmlData);
                    }
                    else if (xmlData.StartsWith(Properties.Resources.PROJ_FIX_TLV))
                    {
                        treeItemModel.AttachedData = BaseXmlProvider.XmlDeSerialize<ProjTelAvivModel>(xmlData);
                    }
                    DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, xmlData);
                    // The older store is cleared only after the new one is written.
                    DataStoreVer1_2.RemoveData(Doc, treeItemModel.RvtId);
                }
            }
        }
        /// <summary>
        /// Runs the storage copy first, then reloads the plans from scratch and calls
        /// TryToUpdatePlansData on each one. An exception on one plan is logged and the loop moves
        /// on to the next. The item must be an AAreaProjectModel, because the as-cast result is
        /// used directly.
        /// </summary>
        public void TryToUpdateProjData(AAreaTreeItemModel treeItemModel)
        {
            TryToUpdateProjDataFix1(treeItemModel);
            //
            var project = treeItemModel as AAreaProjectModel;
            using (var planManager = new PlanManager(Uidoc, Browser, project))
            {
                project.AAreaPlansColl.Clear();
                planManager.RefreshAll();
                foreach (var plan in project.AAreaPlansColl)
                {
                    try
                    {
                        planManager.TryToUpdatePlansData(plan);
                    }
                    catch(Exception ex)
                    {
                        LogSrv.Instance.Error(ex.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Follows the same reload-then-each-plan pattern as TryToUpdateProjData, without the
        /// storage copy and calling TryToUpdatePlansAreasDataByParameters instead. A plan that
        /// throws is logged and skipped.
        /// </summary>
        public void TryToUpdateAreasByParameters(AAreaTreeItemModel treeItemModel)
        {
            //
            var project = treeItemModel as AAreaProjectModel;
            using (var planManager = new PlanManager(Uidoc, Browser, project))
            {
                project.AAreaPlansColl.Clear();
                planManager.RefreshAll();
                foreach (var plan in project.AAreaPlansColl)
                {
                    try
                    {
                        planManager.TryToUpdatePlansAreasDataByParameters(plan);
                    }
                    catch (Exception ex)
                    {
                        LogSrv.Instance.Error(ex.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Looks for settings in three places, in order: DataStoreVer2, then DataStoreVer1_2, then
        /// the old field list through SetByOldData. When none of these holds data, the item is
        /// given its default setup and Common is returned. For example, if only DataStoreVer1_2
        /// holds text starting with PROJ_FIX_JRS, that text is deserialized as ProjJerusalemModel
        /// and Jerusalem is returned. Nothing is written back here; the copy between stores happens
        /// in TryToUpdateProjDataFix1.
        /// </summary>
        private AAreaProjMuniType GetSavedProjData(AAreaTreeItemModel treeItemModel)
        {
            // Common is returned whenever no branch below sets another type, including XML whose
            // prefix matches none of the three.
            AAreaProjMuniType muniType = AAreaProjMuniType.Common;
            //
            string xmlData = DataStoreVer2.GetData(Doc, treeItemModel.RvtId);
            //
            if (string.IsNullOrEmpty(xmlData))
            {
                //
                var tempData = DataStoreVer1_2.GetDataFix1(Doc, treeItemModel.RvtId, Properties.Resources.RVT_DATA_FIX_001);
                if (!string.IsNullOrEmpty(tempData))
                {
                    xmlData = tempData;
                }
            }
            //
            if (string.IsNullOrEmpty(xmlData))
            {
                // With old-format data, the type is recovered from the class of the model
                // SetByOldData attached.
                if (this.SetByOldData(treeItemModel as AAreaProjectModel))
                {
                    if (treeItemModel.AttachedData is ProjCommonModel)
                    {
                        muniType = AAreaProjMuniType.Common;
                    }
                    else if (treeItemModel.AttachedData is ProjJerusalemModel)
                    {
                        muniType = AAreaProjMuniType.Jerusalem;
                    }
                    else if (treeItemModel.AttachedData is ProjTelAvivModel)
                    {
                        muniType = AAreaProjMuniType.TelAviv;
                    }
                }
                else
                {
                    // No stored data exists in any format, so the item falls back to
                    // SetAsDefaultProject.
                    treeItemModel.SetAsDefaultProject();
                }
            }
            else
            {
                if (xmlData.StartsWith(Properties.Resources.PROJ_FIX_CMN))
                {
                    treeItemModel.AttachedData = BaseXmlProvider.XmlDeSerialize<ProjCommonModel>(xmlData);
                    muniType = AAreaProjMuniType.Common;
                }
                else if (xmlData.StartsWith(Properties.Resources.PROJ_FIX_JRS))
                {
                    treeItemModel.AttachedData = BaseXmlProvider.XmlDeSerialize<ProjJerusalemModel>(xmlData);
                    muniType = AAreaProjMuniType.Jerusalem;
                }
                else if (xmlData.StartsWith(Properties.Resources.PROJ_FIX_TLV))
                {
                    treeItemModel.AttachedData = BaseXmlProvider.XmlDeSerialize<ProjTelAvivModel>(xmlData);
                    muniType = AAreaProjMuniType.TelAviv;
                }
            }
            //
            return muniType;
        }

        #endregion

        #region Tool methods
        /// <summary>
        /// Elements that are not AreaScheme are skipped. The result keeps the collector's order.
        /// </summary>
        private List<AAreaProjectModel> ElementsToModels(List<Element> areaSchemeList)
        {
            List<AAreaProjectModel> modelsList = new List<AAreaProjectModel>();

            foreach (Element ele in areaSchemeList)
            {
                if (ele is AreaScheme)
                {
                    modelsList.Add(this.ElementToModel(ele as AreaScheme));
                }
            }
            return modelsList;
        }
        /// <summary>
        /// The scheme's integer id becomes RvtId, which is the key for every data-store lookup and
        /// for the sheet search in SheetManager. The type found in storage then drives both
        /// validation and the Description label.
        /// </summary>
        private AAreaProjectModel ElementToModel(AreaScheme areaScheme)
        {
            AAreaProjectModel model = new AAreaProjectModel();
            model.Name = areaScheme.Name;
            model.RvtId = areaScheme.Id.IntegerValue;
            model.Parent = null;
            //
            var muniType = this.GetSavedProjData(model);
            this.ValidateProjectModelData(model, muniType);
            this.AddMuniType2ProjectModel(model, muniType);
            //
            return model;
        }

        /// <summary>
        /// Description holds the enum name; for example, Jerusalem gives "Jerusalem". Values
        /// outside the three cases get a resource label instead.
        /// </summary>
        private void AddMuniType2ProjectModel(AAreaProjectModel model, AAreaProjMuniType muniType)
        {
            switch (muniType)
            {
                case AAreaProjMuniType.Common:
                    model.Description = $"{AAreaProjMuniType.Common}";
                    break;
                case AAreaProjMuniType.Jerusalem:
                    model.Description = $"{AAreaProjMuniType.Jerusalem}";
                    break;
                case AAreaProjMuniType.TelAviv:
                    model.Description = $"{AAreaProjMuniType.TelAviv}";
                    break;
                default:
                    model.Description = Properties.Resources.RVT_PROJ_LBL_003;
                    break;
            }
        }
        /// <summary>
        /// Collects every AreaScheme element in the document by class filter.
        /// </summary>
        private List<Element> GetAreaSchemeElements()
        {
            List<Element> elementList;
            //
            FilteredElementCollector col = new FilteredElementCollector(Doc);
            ElementClassFilter schemeFilter = new ElementClassFilter(typeof(AreaScheme));
            col.WherePasses(schemeFilter);
            elementList = col.ToElements().ToList();

            return elementList;

        }
        /// <summary>
        /// IsHasError is set to true when the matching class's IsValid returns any entries and to
        /// false when it returns none. The as-cast expects AttachedData to be the class that
        /// matches muniType. For a type outside the three cases, the flag is left as it was.
        /// </summary>
        private void ValidateProjectModelData(AAreaProjectModel model, AAreaProjMuniType muniType)
        {
            switch (muniType)
            {
                case AAreaProjMuniType.Common:
                    var commonData = model.AttachedData as ProjCommonModel;
                    if (commonData.IsValid().Count > 0)
                    {
                        model.IsHasError = true;
                    }
                    else
                    {
                        model.IsHasError = false;
                    }
                    break;
                case AAreaProjMuniType.Jerusalem:
                    var jerusalemData = model.AttachedData as ProjJerusalemModel;
                    if (jerusalemData.IsValid().Count > 0)
                    {
                        model.IsHasError = true;
                    }
                    else
                    {
                        model.IsHasError = false;
                    }
                    break;
                case AAreaProjMuniType.TelAviv:
                    var telAvivData = model.AttachedData as ProjTelAvivModel;
                    if (telAvivData.IsValid().Count > 0)
                    {
                        model.IsHasError = true;
                    }
                    else
                    {
                        model.IsHasError = false;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion     
    }
}
