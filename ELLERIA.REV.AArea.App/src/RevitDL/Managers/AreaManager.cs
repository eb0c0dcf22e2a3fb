/*
 * Reads the Area elements of one Revit area plan view into tree models, attaches usage data to
 * each, lets the user edit that data in a dialog, and writes it back to the Revit document.
 * GetAreaElements collects the areas of the view that Plan identifies. ElementToModel then builds
 * each model: GetAreaModelSavedData loads data from the newest per-element store that has any,
 * UpdateAreaData converts it to the project's scheme (Common, Jerusalem or TelAviv), and Validate
 * sets the error flag. The editing paths SetAreaData, SetAreasData and
 * SetSilentAreaDataUsageTypeOld serialize the data to XML and save it through
 * RvtElementData.DataStoreVer2. Depending on HostApp.AppSettings, they also rename the Revit area
 * and copy the usage codes into text shared parameters. Every document change runs in its own
 * Transaction on the shared Doc, so none of these methods may be called while another transaction
 * is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ELLERIA.REV.AArea.App.Data;
using ELLERIA.REV.AArea.App.Data.Models;
using ELLERIA.REV.AArea.App.Services;
using ELLERIA.REV.AArea.App.ViewModels;
using ELLERIA.REV.AArea.App.Views;

namespace ELLERIA.REV.AArea.App.RevitDL.Managers
{
    /// <summary>
    /// Manages the areas of one area plan. Plan is fixed at construction, and the Revit document is
    /// reached through the Doc member inherited from BaseManager. Each public operation re-reads
    /// element data by RvtId, so models built earlier can be passed back in later.
    /// </summary>
    public class AreaManager : BaseManager, IDisposable
    {
        /// <summary>
        /// Standard dispose pattern. The explicit call releases both kinds of resources and then
        /// stops the finalizer from running a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The object has already been cleaned up here, so the finalizer's Dispose(false) pass
            // is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposing is true only when Dispose() is called explicitly. From the finalizer it is
        /// false, so managed resources are left alone and only unmanaged ones are released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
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

        ~AreaManager()
        {
            // The finalizer path passes false, which skips ReleaseManagedResources.
            Dispose(false);
        }

        /// <summary>
        /// The plan model whose RvtId names the ViewPlan that GetAreaElements scans. It is also set
        /// as Parent of every area model built here, and RefreshAll adds new models to its
        /// AAreaAreasColl.
        /// </summary>
        public AAreaPlanModel Plan { get; private set; }
        public AreaManager(Autodesk.Revit.UI.UIDocument uidoc, ViewModels.AAreaBrowserVM browser, AAreaPlanModel plan) : base(uidoc, browser)
        {
            Plan = plan;
        }



        /// <summary>
        /// Builds a model for each area, which loads, converts and validates its saved data. It
        /// then hands the whole list to SetAreasData, which shows one dialog and applies the chosen
        /// usages to all of them. With an empty list no dialog appears, which also keeps
        /// SetAreasData's First() from throwing.
        /// </summary>
        public void UpdateMultipleAreas(List<Area> areas, AAreaProjMuniType muniTypeCurr)
        {
            List<AAreaAreaModel> AreaModels = new List<AAreaAreaModel>();
            foreach (Area area in areas)
            {
                var areaModel = ElementToModel(area);
                AreaModels.Add(areaModel);
            }

            if (AreaModels.Count > 0)
            {
                SetAreasData(AreaModels, muniTypeCurr);
            }

        }

        /// <summary>
        /// Returns the view that owns the area. The result is null when the owner is not a ViewPlan
        /// or the owner id does not resolve.
        /// </summary>
        private ViewPlan GetAreaPlanByAreaElement(Area area)
        {
            var elemView = Doc.GetElement(area.OwnerViewId);
            return elemView as ViewPlan;
        }

        /// <summary>
        /// Resolves the model's RvtId in Doc. The result is null when the id is not found or the
        /// element is not a SpatialElement.
        /// </summary>
        public SpatialElement GetAreaAsSpartial(AAreaAreaModel areaModel)
        {
            var elem = Doc.GetElement(new Autodesk.Revit.DB.ElementId(areaModel.RvtId));
            return elem as SpatialElement;
        }

        /// <summary>
        /// Get AreaModels from Revit Model by areaPlan
        /// </summary>
        public List<AAreaAreaModel> GetAreaModels()
        {
            // Builds fresh models each time. Each one has Parent set to Plan but is not added to
            // Plan.AAreaAreasColl, so the plan's tree is left unchanged.
            var areaList = GetAreaElements();
            return ElementsToModels(areaList);
        }

        /// <summary>
        /// Create new Area Model from All Revit Area Elements in AreaPlan
        /// add All Revit Area Elements Models as Plan childs
        /// </summary>
        public void RefreshAll()
        {
            // Adds a model for every area in the plan view to Plan.AAreaAreasColl. Entries already
            // in that collection are not removed here.
            var areaList = GetAreaElements();
            List<AAreaAreaModel> models = ElementsToModels(areaList);
            // The models keep the order in which the collector returned the elements.
            models.ForEach(x => Plan.AAreaAreasColl.Add(x));
        }


        /// <summary>
        /// Renames the Revit area after its usage. UsageType's name is used when its Code is not 0;
        /// otherwise UsageTypePrev's name is used when its Code is not 0. When both codes are 0, or
        /// the element id no longer resolves, nothing is renamed. Example: UsageType code 0 and
        /// UsageTypePrev code 12 named "Office" give the area the name "Office". The overload
        /// called here also reloads stored data and revalidates the tree item.
        /// </summary>
        public void RenameArea(AAreaTreeItemModel treeItemModel)
        {
            var element = Doc.GetElement(new Autodesk.Revit.DB.ElementId(treeItemModel.RvtId));
            if (element != null)
            {
                // AttachedData is expected to derive from AreaBaseModel, which carries both usage
                // fields for every scheme.
                var attachedData = treeItemModel.AttachedData as AreaBaseModel;
                if (attachedData.UsageType.Code != 0)
                {
                    RenameArea(treeItemModel, element as Area, (attachedData.UsageType.Name));
                }
                else
                {
                    if (attachedData.UsageTypePrev.Code != 0)
                    {
                        RenameArea(treeItemModel, element as Area, (attachedData.UsageTypePrev.Name));
                    }
                }
            }
        }
        /// <summary>
        /// Chooses the name with the same rule as RenameArea. It calls the overload that only
        /// renames, so the model's AttachedData, including unsaved edits, is not reloaded from
        /// storage.
        /// </summary>
        public void RenameAreaAsIs(AAreaTreeItemModel treeItemModel)
        {
            var element = Doc.GetElement(new Autodesk.Revit.DB.ElementId(treeItemModel.RvtId));
            if (element != null)
            {
                var attachedData = treeItemModel.AttachedData as AreaBaseModel;
                if (attachedData.UsageType.Code != 0)
                {
                    RenameAreaAsIs(treeItemModel, element as Area, (attachedData.UsageType.Name));
                }
                else
                {
                    if (attachedData.UsageTypePrev.Code != 0)
                    {
                        RenameAreaAsIs(treeItemModel, element as Area, (attachedData.UsageTypePrev.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Applies one dialog to many areas. Only the first model's data is loaded and shown. On
        /// OK, that model's UsageType and UsageTypePrev are copied into every model in the list,
        /// the first one included, and each model is then saved, renamed and given parameters in
        /// turn. Other fields of the remaining models keep their own values. On cancel nothing is
        /// written. An empty list makes First() throw.
        /// </summary>
        public void SetAreasData(List<AAreaAreaModel> areaModels, AAreaProjMuniType currMuniType)
        {
            var areaModel = areaModels.First();
            // Loads the first model's stored data and converts it to the project's scheme, so the
            // dialog edits data of the right class.
            UpdateAreaData(areaModel, GetAreaModelSavedData(areaModel));

            // The dialog is shown once, for the first model only.
            var resDialog = ShowAreaSetDialog(areaModel, currMuniType);
            if (resDialog)
            {



                foreach (var item in areaModels)
                {
                    // The source of the copied usages is always the first model, not the current
                    // item.
                    var attachedData = areaModel.AttachedData as AreaBaseModel;
                    ((AreaBaseModel)item.AttachedData).UsageType = attachedData.UsageType;
                    ((AreaBaseModel)item.AttachedData).UsageTypePrev = attachedData.UsageTypePrev;

                    var strJson = string.Empty;
                    // The serializer is given AttachedData cast to the class that matches
                    // currMuniType. The serialized text is stored against the item's RvtId in the
                    // current store.
                    switch (currMuniType)
                    {
                        case AAreaProjMuniType.Common:
                            strJson = BaseXmlProvider.XmlSerialize(item.AttachedData as AreaCommonModel);
                            RvtElementData.DataStoreVer2.SaveData(Doc, item.RvtId, strJson);
                            break;
                        case AAreaProjMuniType.Jerusalem:
                            strJson = BaseXmlProvider.XmlSerialize(item.AttachedData as AreaJerusalemModel);
                            RvtElementData.DataStoreVer2.SaveData(Doc, item.RvtId, strJson);
                            break;
                        case AAreaProjMuniType.TelAviv:
                            strJson = BaseXmlProvider.XmlSerialize(item.AttachedData as AreaTelAvivModel);
                            RvtElementData.DataStoreVer2.SaveData(Doc, item.RvtId, strJson);
                            break;
                        default:
                            break;
                    }

                    RvtElementData.DataStoreVer2.SaveData(Doc, item.RvtId, strJson);

                    // RenameArea reloads the model from the store just written and revalidates it,
                    // so the tree item reflects what was saved.
                    if (HostApp.AppSettings.RenameProp.IsRenameAreaRvt)
                    {
                        RenameArea(item);
                    }

                    // Parameters are written only when this setting is on. A failure for one area
                    // is logged and the loop moves on to the next area, whose stored data has
                    // already been saved above.
                    if (HostApp.AppSettings.IsSaveAreaUsageTypeAsParam)
                    {
                        var elem = Doc.GetElement(new Autodesk.Revit.DB.ElementId(item.RvtId));
                        try
                        {
                            SetAreaParameters(elem, item, currMuniType);
                        }
                        catch (Exception ex)
                        {
                            LogSrv.Instance.Error($"FAIL TO SET AREA PARAMETERS, MESSAGE: {ex.Message}");
                        }

                    }


                }

            }
        }


        /// <summary>
        /// Writes five text shared parameters on the element, each created if missing: UsageCode1
        /// gets UsageType.Code, UsageCode2 gets UsageTypePrev.Code, MuniType gets the scheme name,
        /// UsageRomString1 gets UsageType.Name, and UsageRomString2 gets UsageTypePrev.Name. Every
        /// parameter takes two transactions, one to get or create it and one to set it, which makes
        /// ten in all. An exception stops the sequence, but transactions already committed stay in
        /// effect; callers catch and log it. TryToUpdateAreaDataByParameters reads the MuniType and
        /// code parameters back.
        /// </summary>
        private void SetAreaParameters(Element e, AAreaAreaModel areaModel, AAreaProjMuniType muniType)
        {
            Parameter param;

            // Getting or creating the parameter is committed in its own transaction before the
            // next transaction sets its value.
            using (Transaction t = new Transaction(Doc))
            {
                t.Start("собственный параметр1");
                param = RvtSPSrv.Instance.GetOrCreateSharedParameter(e, RVT_PARAMETER_NAMES_ENUM.UsageCode1.ToString(), RVT_PARAMETER_TYPE.TEXT, true, true);
                t.Commit();
            }
            using (Transaction t = new Transaction(Doc))
            {
                t.Start("собственный параметр1");
                // Codes are stored as text. For example, code 7 is written as "7", and StringToInt
                // later parses it back to 7.
                param.Set((areaModel.AttachedData as AreaBaseModel).UsageType.Code.ToString());
                t.Commit();
            }

            using (Transaction t = new Transaction(Doc))
            {
                t.Start("параметр собственному パラメータ");
                param = RvtSPSrv.Instance.GetOrCreateSharedParameter(e, RVT_PARAMETER_NAMES_ENUM.UsageCode2.ToString(), RVT_PARAMETER_TYPE.TEXT, true, true);
                t.Commit();
            }
            using (Transaction t = new Transaction(Doc))
            {
                t.Start("параметр собственному パラメータ");
                param.Set((areaModel.AttachedData as AreaBaseModel).UsageTypePrev.Code.ToString());
                t.Commit();
            }

            using (Transaction t = new Transaction(Doc))
            {
                t.Start("параметр схемы наименование услуг1");
                param = RvtSPSrv.Instance.GetOrCreateSharedParameter(e, RVT_PARAMETER_NAMES_ENUM.MuniType.ToString(), RVT_PARAMETER_TYPE.TEXT, true, true);
                t.Commit();
            }
            using (Transaction t = new Transaction(Doc))
            {
                t.Start("параметр схемы наименование услуг1");
                // The enum member name is written, for example "TelAviv".
                // TryToUpdateAreaDataByParameters compares this text against nameof values.
                param.Set($"{muniType.ToString()}");
                t.Commit();
            }

            using (Transaction t = new Transaction(Doc))
            {
                t.Start("пункт1");
                param = RvtSPSrv.Instance.GetOrCreateSharedParameter(e, RVT_PARAMETER_NAMES_ENUM.UsageRomString1.ToString(), RVT_PARAMETER_TYPE.TEXT, true, true);
                t.Commit();
            }
            using (Transaction t = new Transaction(Doc))
            {
                t.Start("пункт1");
                // Names are written as they stand in the code list entry, with no conversion.
                param.Set((areaModel.AttachedData as AreaBaseModel).UsageType.Name);
                t.Commit();
            }

            using (Transaction t = new Transaction(Doc))
            {
                t.Start("पद्ग 1");
                param = RvtSPSrv.Instance.GetOrCreateSharedParameter(e, RVT_PARAMETER_NAMES_ENUM.UsageRomString2.ToString(), RVT_PARAMETER_TYPE.TEXT, true, true);
                t.Commit();
            }
            using (Transaction t = new Transaction(Doc))
            {
                t.Start("पद्ग 1");
                param.Set((areaModel.AttachedData as AreaBaseModel).UsageTypePrev.Name);
                t.Commit();
            }
        }


        /// <summary>
        /// Save AreaModel Data to Revit Model
        /// </summary>
        public void SaveDataOnly(AAreaTreeItemModel treeItemModel, AAreaProjMuniType currMuniType)
        {
            // Writes nothing to the XML store. It renames the Revit area from the model's current
            // usage without reloading or validating, and, when the setting is on, writes the
            // shared parameters from the in-memory data.
            var areaModel = treeItemModel as AAreaAreaModel;
            RenameAreaAsIs(treeItemModel);
            if (HostApp.AppSettings.IsSaveAreaUsageTypeAsParam)
            {
                var elem = Doc.GetElement(new Autodesk.Revit.DB.ElementId(areaModel.RvtId));
                try
                {
                    // Errors while writing parameters are logged and not rethrown, so the rename
                    // above stays in place.
                    SetAreaParameters(elem, areaModel, currMuniType);
                }
                catch (Exception ex)
                {
                    LogSrv.Instance.Error($"FAIL TO SET AREA PARAMETERS, MESSAGE: {ex.Message}");
                }

            }
        }


        /// <summary>
        /// Save AreaModel Data to Revit Model
        /// </summary>
        public void SetAreaData(AAreaTreeItemModel treeItemModel, AAreaProjMuniType currMuniType)
        {
            // Single-area edit flow: load the stored data, convert it to the project's scheme,
            // show the dialog, and on OK save to the store, then optionally rename and write
            // parameters. Cancelling leaves storage, the name and the parameters untouched,
            // although AttachedData has already been replaced by the loaded and converted data.
            var areaModel = treeItemModel as AAreaAreaModel;
            // muniTypeCurr is the scheme the data was stored under, which can differ from
            // currMuniType, the scheme used for the dialog and for saving. UpdateAreaData uses it
            // to pick the conversion.
            var muniTypeCurr = GetAreaModelSavedData(areaModel);
            UpdateAreaData(areaModel, muniTypeCurr);




            var resDialog = ShowAreaSetDialog(treeItemModel, currMuniType);
            if (resDialog)
            {
                // The save happens before the rename because RenameArea reloads the model from the
                // store.
                SaveAreaDataToRvtProj(treeItemModel, currMuniType);

                if (HostApp.AppSettings.RenameProp.IsRenameAreaRvt)
                {
                    RenameArea(treeItemModel);
                }

                if (HostApp.AppSettings.IsSaveAreaUsageTypeAsParam)
                {
                    var elem = Doc.GetElement(new Autodesk.Revit.DB.ElementId(areaModel.RvtId));
                    try
                    {
                        SetAreaParameters(elem, areaModel, currMuniType);
                    }
                    catch (Exception ex)
                    {
                        LogSrv.Instance.Error($"FAIL TO SET AREA PARAMETERS, MESSAGE: {ex.Message}");
                    }

                }
            }
        }

        /// <summary>
        /// Serializes AttachedData as the class for currMuniType and saves it for the element in
        /// the current store. For any other scheme value nothing is written.
        /// </summary>
        public void SaveAreaDataToRvtProj(AAreaTreeItemModel treeItemModel, AAreaProjMuniType currMuniType)
        {
            var strJson = string.Empty;
            switch (currMuniType)
            {
                case AAreaProjMuniType.Common:
                    strJson = BaseXmlProvider.XmlSerialize(treeItemModel.AttachedData as AreaCommonModel);
                    RvtElementData.DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, strJson);
                    break;
                case AAreaProjMuniType.Jerusalem:
                    strJson = BaseXmlProvider.XmlSerialize(treeItemModel.AttachedData as AreaJerusalemModel);
                    RvtElementData.DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, strJson);
                    break;
                case AAreaProjMuniType.TelAviv:
                    // For TelAviv, the area id number is also stored on its own through
                    // SaveAreaNumberTA. GetAreaModelSavedData reads it back through GetAreaNamber
                    // and prefers it over the id inside the XML.
                    var modelTA = treeItemModel.AttachedData as AreaTelAvivModel;
                    strJson = BaseXmlProvider.XmlSerialize(modelTA);
                    RvtElementData.DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, strJson);
                    // Only a non-empty id number is stored separately.
                    if (!String.IsNullOrEmpty(modelTA.AreaIdNum))
                    {
                        RvtElementData.DataStoreVer2.SaveAreaNumberTA(Doc, treeItemModel.RvtId, modelTA.AreaIdNum);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Dialog-free variant: loads and converts the stored data, resets UsageTypePrev to the
        /// scheme's code-list entry with Code 0, then saves, optionally renames and writes
        /// parameters. After the reset, RenameArea can only use UsageType's name, and only when
        /// UsageType's code is not 0; otherwise the name stays.
        /// </summary>
        public void SetSilentAreaDataUsageTypeOld(AAreaTreeItemModel treeItemModel, AAreaProjMuniType currMuniType)
        {
            var areaModel = treeItemModel as AAreaAreaModel;
            var muniTypeCurr = GetAreaModelSavedData(areaModel);
            UpdateAreaData(areaModel, muniTypeCurr);

            var strJson = string.Empty;
            switch (currMuniType)
            {
                case AAreaProjMuniType.Common:
                    var commonModel = treeItemModel.AttachedData as AreaCommonModel;
                    // First() throws InvalidOperationException when the list has no entry with
                    // Code 0. This method has no catch, so the exception reaches the caller before
                    // anything is saved.
                    commonModel.UsageTypePrev = AAreaBrowserVM.CodesCommon.AAreaSettingsCollection
                        .Where(x => x.Code == 0)
                        .First();
                    strJson = BaseXmlProvider.XmlSerialize(commonModel);
                    RvtElementData.DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, strJson);
                    break;
                case AAreaProjMuniType.Jerusalem:
                    var jerusalemModel = treeItemModel.AttachedData as AreaJerusalemModel;
                    jerusalemModel.UsageTypePrev = AAreaBrowserVM.CodesJerusalem.AAreaSettingsCollection
                       .Where(x => x.Code == 0)
                       .First();
                    strJson = BaseXmlProvider.XmlSerialize(jerusalemModel);
                    RvtElementData.DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, strJson);
                    break;
                case AAreaProjMuniType.TelAviv:
                    var telavivModel = treeItemModel.AttachedData as AreaTelAvivModel;
                    telavivModel.UsageTypePrev = AAreaBrowserVM.CodesTelAviv.AAreaSettingsCollection
                        .Where(x => x.Code == 0)
                        .First();
                    strJson = BaseXmlProvider.XmlSerialize(telavivModel);
                    RvtElementData.DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, strJson);
                    break;
                default:
                    break;
            }
            RvtElementData.DataStoreVer2.SaveData(Doc, treeItemModel.RvtId, strJson);
            // The rename runs after the save because RenameArea reloads the model from the store.
            if (HostApp.AppSettings.RenameProp.IsRenameAreaRvt)
            {
                RenameArea(treeItemModel);
            }
            if (HostApp.AppSettings.IsSaveAreaUsageTypeAsParam)
            {
                var elem = Doc.GetElement(new Autodesk.Revit.DB.ElementId(areaModel.RvtId));
                try
                {
                    SetAreaParameters(elem, areaModel, currMuniType);
                }
                catch (Exception ex)
                {
                    LogSrv.Instance.Error($"FAIL TO SET AREA PARAMETERS, MESSAGE: {ex.Message}");
                }

            }
        }

        /// <summary>
        /// Shows the settings dialog modally, owned by Revit's native window. The view model
        /// receives the model's AttachedData and the scheme. The method returns true only when the
        /// view model reports DialogResult.OK; any other way of closing returns false.
        /// </summary>
        private bool ShowAreaSetDialog(AAreaTreeItemModel treeItemModel, AAreaProjMuniType muniType)
        {

            var revitWin = new HostForm();
            var control = new AreaSettingsView();
            var dataContext = new AreaSettingsVM(revitWin, muniType);
            dataContext.AttachedData = treeItemModel.AttachedData;
            control.DataContext = dataContext;

            // For TelAviv the area id box is made read-only and id checking is turned off, because
            // UpdateAreaData sets the id from the Revit area number. This happens only when the
            // view finds its TelAviv control.
            if (muniType == AAreaProjMuniType.TelAviv)
            {
                var ctrlTaModel = control.GetTelAvivCtrl();
                if (ctrlTaModel != null)
                {
                    ctrlTaModel.AreaIdText.IsReadOnly = true;
                    dataContext.IsCheckAreaId = false;
                }
            }

            // The WPF settings view is placed in the form's element host, and the form is sized to
            // 550 by 450.
            revitWin.eHost.Child = control;
            revitWin.Height = 450;
            revitWin.Width = 550;
            revitWin.Text = "Area Settings";
            revitWin.ShowDialog(HostApp.RvtNativeWindow);
            if (dataContext.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// Converts AttachedData from the scheme it was stored under to the project's scheme, read
        /// from the project root's AttachedData. Only UsageType and UsageTypePrev carry over; other
        /// scheme-specific fields are dropped. Example: Jerusalem data in a Common project becomes
        /// a new AreaCommonModel with the same two usages. When the project root's data is none of
        /// the three project classes, nothing changes.
        /// </summary>
        private void UpdateAreaData(AAreaAreaModel model, AAreaProjMuniType savedMuniType)
        {
            // The Revit area is needed only in the TelAviv branches, which take the id number from
            // it.
            var elemArea = Doc.GetElement(new Autodesk.Revit.DB.ElementId(model.RvtId)) as Area;
            var prjMuniModel = model.GetAAreaProjectRoot().AttachedData as ProjBaseModel;
            if (prjMuniModel is ProjCommonModel)
            {
                switch (savedMuniType)
                {
                    case AAreaProjMuniType.Common:
                        break;
                    case AAreaProjMuniType.Jerusalem:
                        var model2Jerusalem = model.AttachedData as AreaJerusalemModel;
                        var model3Common = new AreaCommonModel();
                        model3Common.UsageType = model2Jerusalem.UsageType;
                        model3Common.UsageTypePrev = model2Jerusalem.UsageTypePrev;
                        // The model now holds a new object, so references held elsewhere to the
                        // old AttachedData no longer reach the model.
                        model.AttachedData = model3Common;
                        break;
                    case AAreaProjMuniType.TelAviv:
                        var model2TelAviv = model.AttachedData as AreaTelAvivModel;
                        var model3CommonTA = new AreaCommonModel();
                        model3CommonTA.UsageType = model2TelAviv.UsageType;
                        model3CommonTA.UsageTypePrev = model2TelAviv.UsageTypePrev;
                        model.AttachedData = model3CommonTA;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (prjMuniModel is ProjJerusalemModel)
                {
                    switch (savedMuniType)
                    {
                        case AAreaProjMuniType.Common:
                            var model2Common = model.AttachedData as AreaCommonModel;
                            var model3Jerusalem = new AreaJerusalemModel();
                            model3Jerusalem.UsageType = model2Common.UsageType;
                            model3Jerusalem.UsageTypePrev = model2Common.UsageTypePrev;
                            model.AttachedData = model3Jerusalem;
                            break;
                        case AAreaProjMuniType.Jerusalem:
                            break;
                        case AAreaProjMuniType.TelAviv:
                            var model2TelAviv = model.AttachedData as AreaTelAvivModel;
                            var model3JerusalemTA = new AreaJerusalemModel();
                            model3JerusalemTA.UsageType = model2TelAviv.UsageType;
                            model3JerusalemTA.UsageTypePrev = model2TelAviv.UsageTypePrev;
                            model.AttachedData = model3JerusalemTA;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if (prjMuniModel is ProjTelAvivModel)
                    {
                        switch (savedMuniType)
                        {
                            case AAreaProjMuniType.Common:
                                var model2Common = model.AttachedData as AreaCommonModel;
                                var model3TelAviv = new AreaTelAvivModel();
                                model3TelAviv.UsageType = model2Common.UsageType;
                                model3TelAviv.UsageTypePrev = model2Common.UsageTypePrev;
                                // In a TelAviv project the id number always comes from the area's
                                // Revit Number, and the other TelAviv fields start empty.
                                model3TelAviv.AreaIdNum = elemArea.Number;
                                model3TelAviv.Heter = string.Empty;
                                model3TelAviv.Height = string.Empty;
                                model3TelAviv.Apartment = string.Empty;
                                model.AttachedData = model3TelAviv;
                                break;
                            case AAreaProjMuniType.Jerusalem:
                                var model2Jerusalem = model.AttachedData as AreaJerusalemModel;
                                var model3TelAvivJ = new AreaTelAvivModel();
                                model3TelAvivJ.UsageType = model2Jerusalem.UsageType;
                                model3TelAvivJ.UsageTypePrev = model2Jerusalem.UsageTypePrev;
                                model3TelAvivJ.AreaIdNum = elemArea.Number;
                                model3TelAvivJ.Heter = string.Empty;
                                model3TelAvivJ.Height = string.Empty;
                                model3TelAvivJ.Apartment = string.Empty;
                                model.AttachedData = model3TelAvivJ;
                                break;
                            case AAreaProjMuniType.TelAviv:
                                var model2TA = model.AttachedData as AreaTelAvivModel;
                                // Data already stored as TelAviv keeps all its fields, but
                                // AreaIdNum is overwritten with the Revit Number. This also
                                // replaces any separately stored number that GetAreaModelSavedData
                                // applied.
                                model2TA.AreaIdNum = elemArea.Number;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Метод установки параметров Помещения их данных из параметров Revit
        /// </summary>
        /// <param name="treeItemModel"></param>
        internal void TryToUpdateAreaDataByParameters(AAreaTreeItemModel treeItemModel)
        {
            // Rebuilds usage data from the shared parameters that SetAreaParameters writes, then
            // saves it to the store. MuniType picks the scheme, and UsageCode1 and UsageCode2 are
            // parsed and looked up in that scheme's code list. A looked-up entry whose Code is -1
            // leaves the current usage unchanged. Any exception, such as an empty or non-numeric
            // code, is logged and nothing is saved.
            var model = treeItemModel as AAreaAreaModel;
            int areaElementId = model.RvtId;
            var modelElem = Doc.GetElement(new Autodesk.Revit.DB.ElementId(areaElementId));
            try
            {

                // GetAreaParameter creates the parameter when it is missing, so reading can add
                // empty parameters to the element.
                var muniTypeString = GetAreaParameter(modelElem, RVT_PARAMETER_NAMES_ENUM.MuniType.ToString()).AsString();
                // An empty scheme name is only logged. Processing continues, the switch then
                // matches no case, and the data is saved under Common.
                if (string.IsNullOrEmpty(muniTypeString))
                {
                    LogSrv.Instance.Error(
                        $"Fail to update Area by parameters:\n" +
                        $"elementId:{modelElem.Id.IntegerValue.ToString()}  =>  modelElement.UniqueId :{modelElem.UniqueId.ToString()} \n" +
                        $"element name: {modelElem.Name}");
                }

                var resMuniType = AAreaProjMuniType.Common;
                var code1 = GetAreaParameter(modelElem, RVT_PARAMETER_NAMES_ENUM.UsageCode1.ToString()).AsString();
                var code2 = GetAreaParameter(modelElem, RVT_PARAMETER_NAMES_ENUM.UsageCode2.ToString()).AsString();
                int emptyCode = -1;
                // Example: "12" gives 12, while an empty or non-numeric text throws and jumps to
                // the catch below before anything is saved.
                int uCode1 = StringToInt(code1);
                int uCode2 = StringToInt(code2);

                // The cases compare against enum member names, the same text that
                // SetAreaParameters writes with muniType.ToString().
                switch (muniTypeString)
                {
                    case nameof(AAreaProjMuniType.Common):
                        resMuniType = AAreaProjMuniType.Common;
                        AreaCodeModel usCommon = AAreaBrowserVM.CodesCommon.GetCodeModel(uCode1);
                        AreaCodeModel uspCommon = AAreaBrowserVM.CodesCommon.GetCodeModel(uCode2);
                        var attModelCommon = model.AttachedData as AreaCommonModel;
                        if (usCommon.Code != emptyCode)
                        {
                            attModelCommon.UsageType = usCommon;
                        }
                        {
                            if (uspCommon.Code != emptyCode)
                            {
                                attModelCommon.UsageTypePrev = uspCommon;
                            }
                        }
                        break;
                    case nameof(AAreaProjMuniType.Jerusalem):
                        resMuniType = AAreaProjMuniType.Jerusalem;
                        AreaCodeModel usJerus = AAreaBrowserVM.CodesJerusalem.GetCodeModel(uCode1);
                        AreaCodeModel uspJerus = AAreaBrowserVM.CodesJerusalem.GetCodeModel(uCode2);
                        var attModelJerus = model.AttachedData as AreaJerusalemModel;
                        if (usJerus.Code != emptyCode)
                        {
                            attModelJerus.UsageType = usJerus;
                        }
                        {
                            if (uspJerus.Code != emptyCode)
                            {
                                attModelJerus.UsageTypePrev = uspJerus;
                            }
                        }
                        break;
                    case nameof(AAreaProjMuniType.TelAviv):
                        resMuniType = AAreaProjMuniType.TelAviv;
                        AreaCodeModel usTA = AAreaBrowserVM.CodesTelAviv.GetCodeModel(uCode1);
                        AreaCodeModel uspTA = AAreaBrowserVM.CodesTelAviv.GetCodeModel(uCode2);
                        var attModelTA = model.AttachedData as AreaTelAvivModel;
                        if (usTA.Code != emptyCode)
                        {
                            attModelTA.UsageType = usTA;
                        }
                        if (uspTA.Code != emptyCode)
                        {
                            attModelTA.UsageTypePrev = uspTA;
                        }

                        break;
                    default:
                        break;
                }

                // The data is saved under the scheme read from the parameter, not the project's
                // scheme, and without first converting AttachedData.
                SaveAreaDataToRvtProj(treeItemModel, resMuniType);

            }

            catch (Exception ex)
            {
                LogSrv.Instance.Error($"FAIL TO SET AREA PARAMETERS, MESSAGE: {ex.Message}");
                return;
            }
        }


        /// <summary>
        /// Int32.Parse throws on null, on non-numeric text, and on values outside the Int32 range.
        /// </summary>
        private int StringToInt(string str)
        {
            return Int32.Parse(str);
        }

        /// <summary>
        /// Gets the named text shared parameter, creating and binding it when missing, inside its
        /// own committed transaction. Because it starts a Transaction, it cannot run while another
        /// transaction is open on Doc.
        /// </summary>
        internal Parameter GetAreaParameter(Element e, string parameterName)
        {
            Parameter param = null;

            using (Transaction t = new Transaction(Doc))
            {
                t.Start($"собственный параметр[GetAreaParameter] {parameterName}");
                param = RvtSPSrv.Instance.GetOrCreateSharedParameter(e, parameterName, RVT_PARAMETER_TYPE.TEXT, true, true);
                t.Commit();
            }

            return param;
        }

        /// <summary>
        /// Перенос данных Помещения из хранилища старой версии в хранилище новой версии
        /// </summary>
        /// <param name="treeItemModel"></param>
        internal void TryToUpdateAreaData(AAreaTreeItemModel treeItemModel, AAreaProjMuniType muniType)
        {
            // Moves an area's data from the older Fix1 store into the current store. It acts only
            // when the current store is empty and the older store has data. The scheme is
            // recognised by how the stored text starts, checked against SchemaCommon's names in
            // turn. Jerusalem and TelAviv data are re-serialized unchanged. Common data is kept as
            // Common unless muniType is TelAviv, in which case it is converted (see below).
            var areaModel = treeItemModel as AAreaAreaModel;
            var areaElementId = areaModel.RvtId;
            // для данных новой версии
            var strData = RvtElementData.DataStoreVer2.GetData(Doc, areaElementId);

            //если нет данных то  поптыка получения данных старой версии
            if (string.IsNullOrEmpty(strData))
            {
                var strDataOldVer = RvtElementData.DataStoreVer1_2.GetDataFix1(Doc, areaElementId, CONST_CAD_SCHEMA_GUID);
                if (!string.IsNullOrEmpty(strDataOldVer))
                {
                    strData = strDataOldVer;

                    if (strData.StartsWith(SchemaCommon.NameMuniCommon))
                    {
                        var dataCommon = BaseXmlProvider.XmlDeSerialize<AreaCommonModel>(strData);
                        // When Common data moves into a Tel Aviv project, each usage is matched by
                        // the first five characters of its name. For example, a name starting with
                        // "Dwell" takes the first Tel Aviv entry whose name starts with "Dwell".
                        // With no match the usage keeps the new model's default. A name shorter
                        // than five characters is matched as a whole.
                        if (muniType == AAreaProjMuniType.TelAviv)
                        {
                            var telAvivModel = new AreaTelAvivModel();
                            var codesTA = AAreaBrowserVM.CodesTelAviv.AAreaSettingsCollection
                                .Where(x => x.Name.StartsWith(dataCommon.UsageType.Name.Substring(0, Math.Min(5, dataCommon.UsageType.Name.Length))));
                            if (codesTA.Count() > 0)
                            {
                                telAvivModel.UsageType = codesTA.First();
                            }
                            var codesPrevTA = AAreaBrowserVM.CodesTelAviv.AAreaSettingsCollection
                                .Where(x => x.Name.StartsWith(dataCommon.UsageTypePrev.Name.Substring(0, Math.Min(5, dataCommon.UsageTypePrev.Name.Length))));
                            if (codesPrevTA.Count() > 0)
                            {
                                telAvivModel.UsageTypePrev = codesPrevTA.First();
                            }
                            // Only the two usages are carried into the TelAviv model; its other
                            // fields keep the new model's defaults.
                            var json = BaseXmlProvider.XmlSerialize<AreaTelAvivModel>(telAvivModel);
                            RvtElementData.DataStoreVer2.SaveData(Doc, areaElementId, json);
                        }
                        else
                        {
                            string json = BaseXmlProvider.XmlSerialize(dataCommon);
                            RvtElementData.DataStoreVer2.SaveData(Doc, areaElementId, json);
                        }
                    }

                    else if (strData.StartsWith(SchemaCommon.NameMuniJerusalem))
                    {
                        var dataJerusalem = BaseXmlProvider.XmlDeSerialize<AreaJerusalemModel>(strData);

                        string json = BaseXmlProvider.XmlSerialize(dataJerusalem);
                        RvtElementData.DataStoreVer2.SaveData(Doc, areaElementId, json);
                    }
                    else if (strData.StartsWith(SchemaCommon.NameMuniTelAviv))
                    {
                        var dataTelAviv = BaseXmlProvider.XmlDeSerialize<AreaTelAvivModel>(strData);

                        string json = BaseXmlProvider.XmlSerialize(dataTelAviv);
                        RvtElementData.DataStoreVer2.SaveData(Doc, areaElementId, json);


                    }
                    // The older store is cleared only after the new one is written.
                    RvtElementData.DataStoreVer1_2.RemoveData(Doc, areaElementId);

                }
            }
        }

        /// <summary>
        /// Renames the Revit area in its own transaction, copies the name to the tree item, then
        /// reloads AttachedData from storage and recomputes IsHasError. The reload does not convert
        /// the data to the project's scheme, and its returned scheme is ignored.
        /// </summary>
        private void RenameArea(AAreaTreeItemModel treeItemModel, Area area, string newName)
        {
            using (Transaction tr = new Transaction(Doc, "Rename Area"))
            {
                tr.Start();
                area.Name = newName;
                tr.Commit();
                treeItemModel.Name = newName;
                GetAreaModelSavedData(treeItemModel as AAreaAreaModel);
                Validate(treeItemModel as AAreaAreaModel);
            }
        }
        /// <summary>
        /// Renames only. AttachedData and IsHasError are left as they are.
        /// </summary>
        private void RenameAreaAsIs(AAreaTreeItemModel treeItemModel, Area area, string newName)
        {
            using (Transaction tr = new Transaction(Doc, "Rename Area"))
            {
                tr.Start();
                area.Name = newName;
                tr.Commit();
                treeItemModel.Name = newName;
            }
        }

        /// <summary>
        /// Elements that are not Area instances are skipped, and the order of the input is kept.
        /// </summary>
        private List<AAreaAreaModel> ElementsToModels(List<Element> areaList)
        {
            List<AAreaAreaModel> list = new List<AAreaAreaModel>();
            foreach (var item in areaList)
            {
                if (item is Area)
                {
                    list.Add(ElementToModel(item as Area));
                }
            }
            return list;
        }
        /// <summary>
        /// RvtId is the element id's integer value, and Name comes from the element's ROOM_NAME
        /// built-in parameter. Parent is assigned before the steps below, which call
        /// model.GetAAreaProjectRoot() to find the project's scheme. Loading, converting and
        /// validating then run in that order, so validation sees data already in the project's
        /// scheme.
        /// </summary>
        private AAreaAreaModel ElementToModel(Area area)
        {
            var model = new AAreaAreaModel();
            model.RvtId = area.Id.IntegerValue;
            model.Name = area.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
            model.IsVisible = true;
            model.Parent = Plan;
            AAreaProjMuniType muniCurr = GetAreaModelSavedData(model);
            UpdateAreaData(model, muniCurr);
            Validate(model);
            return model;
        }

        /// <summary>
        /// IsHasError is true when the scheme's IsValid returns one or more messages. TelAviv data
        /// is checked with IsValid(true). When AttachedData is null or of another type, IsHasError
        /// keeps its previous value.
        /// </summary>
        private void Validate(AAreaAreaModel model)
        {
            if (model.AttachedData is AreaCommonModel)
            {
                if ((model.AttachedData as AreaCommonModel).IsValid().Count > 0)
                {
                    model.IsHasError = true;
                }
                else
                {
                    model.IsHasError = false;
                }
            }
            else
            {
                if (model.AttachedData is AreaJerusalemModel)
                {
                    if ((model.AttachedData as AreaJerusalemModel).IsValid().Count > 0)
                    {
                        model.IsHasError = true;
                    }
                    else
                    {
                        model.IsHasError = false;
                    }
                }
                else
                {
                    if (model.AttachedData is AreaTelAvivModel)
                    {
                        if ((model.AttachedData as AreaTelAvivModel).IsValid(true).Count > 0)
                        {
                            model.IsHasError = true;
                        }
                        else
                        {
                            model.IsHasError = false;
                        }
                    }

                }

            }

        }

        /// <summary>
        /// Lookup order: the current store, then the older Fix1 store, then the oldest store
        /// through SetByOldData, and finally an empty model of the project's scheme. Returns the
        /// scheme of the data found, defaulting to Common.
        /// </summary>
        private AAreaProjMuniType GetAreaModelSavedData(AAreaAreaModel model)
        {
            // Common is returned when no stored data identifies a scheme.
            AAreaProjMuniType resMuniType = AAreaProjMuniType.Common;
            var strData = RvtElementData.DataStoreVer2.GetData(Doc, model.RvtId);
            if (string.IsNullOrEmpty(strData))
            {
                var strDataOldVer = RvtElementData.DataStoreVer1_2.GetDataFix1(Doc, model.RvtId, CONST_CAD_SCHEMA_GUID);
                if (!string.IsNullOrEmpty(strDataOldVer))
                {
                    strData = strDataOldVer;
                }
            }

            if (string.IsNullOrEmpty(strData))
            {
                // нет данных
                bool resRead = false;
                // Exceptions from reading the oldest store are logged and treated as no data, so
                // the model falls back to an empty model of the project's scheme.
                try
                {
                    resRead = SetByOldData(model);
                }
                catch (Exception ex)
                {
                    resRead = false;
                    LogSrv.Instance.Error(ex.Message);
                }

                // SetByOldData returns true whenever old data exists, even if its scheme was
                // unknown and AttachedData was left unset. In that case the scheme is taken from
                // whatever AttachedData already holds, or Common.
                if (resRead)
                {
                    if (model.AttachedData is AreaCommonModel)
                    {
                        resMuniType = AAreaProjMuniType.Common;
                    }
                    else if (model.AttachedData is AreaJerusalemModel)
                    {
                        resMuniType = AAreaProjMuniType.Jerusalem;
                    }
                    else if (model.AttachedData is AreaTelAvivModel)
                    {
                        resMuniType = AAreaProjMuniType.TelAviv;
                    }
                }
                else
                {
                    // When the project root's data is none of the three project classes,
                    // AttachedData is not set and Common is returned.
                    var prjMuniModel = model.GetAAreaProjectRoot().AttachedData as ProjBaseModel;
                    if (prjMuniModel is ProjCommonModel)
                    {
                        model.AttachedData = new AreaCommonModel();
                        resMuniType = AAreaProjMuniType.Common;
                    }
                    else if (prjMuniModel is ProjJerusalemModel)
                    {
                        model.AttachedData = new AreaJerusalemModel();
                        resMuniType = AAreaProjMuniType.Jerusalem;
                    }
                    else if (prjMuniModel is ProjTelAvivModel)
                    {
                        model.AttachedData = new AreaTelAvivModel();
                        resMuniType = AAreaProjMuniType.TelAviv;
                    }
                }
            }
            else if (strData.StartsWith(SchemaCommon.NameMuniCommon))
            {
                model.AttachedData = BaseXmlProvider.XmlDeSerialize<AreaCommonModel>(strData);
                resMuniType = AAreaProjMuniType.Common;
            }
            else if (strData.StartsWith(SchemaCommon.NameMuniJerusalem))
            {
                model.AttachedData = BaseXmlProvider.XmlDeSerialize<AreaJerusalemModel>(strData);

                resMuniType = AAreaProjMuniType.Jerusalem;
            }
            else if (strData.StartsWith(SchemaCommon.NameMuniTelAviv))
            {
                var modelTA = BaseXmlProvider.XmlDeSerialize<AreaTelAvivModel>(strData);

                // The number saved separately by SaveAreaDataToRvtProj wins over the id inside the
                // XML when it is non-empty. Example: XML id "A1" with a stored number "A2" loads
                // as "A2".
                var nomerP = RvtElementData.DataStoreVer2.GetAreaNamber(Doc, model.RvtId);
                if (!string.IsNullOrEmpty(nomerP))
                {
                    if (modelTA.AreaIdNum != nomerP)
                    {
                        modelTA.AreaIdNum = nomerP;
                    }
                }

                model.AttachedData = modelTA;
                resMuniType = AAreaProjMuniType.TelAviv;
            }
            return resMuniType;
        }

        /// <summary>
        /// Reads the oldest store, a serialized MyDataFields holding a scheme and an array of keyed
        /// fields, and builds the matching area model. A usage code missing from the scheme's code
        /// list falls back to the list's first entry. A missing field leaves the model's default.
        /// Returns true whenever any old text exists, even when the scheme matches no case and
        /// AttachedData is left untouched.
        /// </summary>
        private bool SetByOldData(AAreaAreaModel areaModel)
        {
            var schemaCommonStrFromOldData = RvtElementData.DataStoreVer1.GetData(Doc, areaModel.RvtId);
            if (!string.IsNullOrEmpty(schemaCommonStrFromOldData))
            {
                var myDataFields = BaseXmlProvider.XmlDeSerialize<MyDataFields>(schemaCommonStrFromOldData);
                var myDataArray = myDataFields.MyData;
                switch (myDataFields.MuniType)
                {
                    case AppMuniType.Common:
                        AreaCommonModel modelC = new AreaCommonModel();
                        // A null result means the key is absent, and the property keeps the new
                        // model's default.
                        var fieldUsageMain = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.UsageMain);
                        if (fieldUsageMain != null)
                        {
                            var code1 = fieldUsageMain.GetDataAsInt32();
                            var codes = AAreaBrowserVM.CodesCommon.AAreaSettingsCollection
                                .Where(x => x.Code == code1);
                            if (codes.Count() > 0)
                            {
                                modelC.UsageType = codes.First();
                            }
                            else
                            {
                                modelC.UsageType = AAreaBrowserVM.CodesCommon.AAreaSettingsCollection.First();
                            }
                        }
                        var fieldUsagePrev = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.UsagePre);
                        if (fieldUsagePrev != null)
                        {
                            var code2 = fieldUsagePrev.GetDataAsInt32();
                            var codes2 = AAreaBrowserVM.CodesCommon.AAreaSettingsCollection
                                .Where(x => x.Code == code2);
                            if (codes2.Count() > 0)
                            {
                                modelC.UsageTypePrev = codes2.First();
                            }
                            else
                            {
                                modelC.UsageTypePrev = AAreaBrowserVM.CodesCommon.AAreaSettingsCollection.First();
                            }
                        }
                        var fieldArea = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.AreaByUser);
                        if (fieldArea != null)
                        {
                            var dAreaByUser = fieldArea.GetDataAsDouble();
                            // An area of exactly 0 is treated as not entered and stored as an
                            // empty string. Otherwise the value is turned into text with
                            // double.ToString, for example 12.5 becomes "12.5".
                            if (dAreaByUser == 0)
                            {
                                modelC.AreaByUser = string.Empty;
                            }
                            else
                            {
                                modelC.AreaByUser = dAreaByUser.ToString();
                            }
                        }
                        var fieldAsset = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.Asset);
                        if (fieldAsset != null)
                        {
                            modelC.Asset = fieldAsset.GetDataAsString();
                        }

                        areaModel.AttachedData = modelC;
                        break;
                    case AppMuniType.Jerusalem:
                        AreaJerusalemModel modelJ = new AreaJerusalemModel();
                        var fieldUsageMainJerusalem = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.UsageMain);
                        if (fieldUsageMainJerusalem != null)
                        {
                            var code1 = fieldUsageMainJerusalem.GetDataAsInt32();
                            var codes = AAreaBrowserVM.CodesJerusalem.AAreaSettingsCollection
                                .Where(x => x.Code == code1);
                            if (codes.Count() > 0)
                            {
                                modelJ.UsageType = codes.First();
                            }
                            else
                            {
                                modelJ.UsageType = AAreaBrowserVM.CodesJerusalem.AAreaSettingsCollection.First();
                            }
                        }
                        // The previous usage is read under a scheme-specific key:
                        // UsagePreJerusalem here, UsagePre for Common, and UsagePreTelAviv for
                        // TelAviv.
                        var fieldUsagePrevJerusalem = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.UsagePreJerusalem);
                        if (fieldUsagePrevJerusalem != null)
                        {
                            var code2 = fieldUsagePrevJerusalem.GetDataAsInt32();
                            var codes2 = AAreaBrowserVM.CodesJerusalem.AAreaSettingsCollection
                                .Where(x => x.Code == code2);
                            if (codes2.Count() > 0)
                            {
                                modelJ.UsageTypePrev = codes2.First();
                            }
                            else
                            {
                                modelJ.UsageTypePrev = AAreaBrowserVM.CodesJerusalem.AAreaSettingsCollection.First();
                            }
                        }
                        var fieldAreaByUser = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.AreaByUser);
                        if (fieldAreaByUser != null)
                        {
                            var dAreaByUser = fieldAreaByUser.GetDataAsDouble();
                            if (dAreaByUser == 0)
                            {
                                modelJ.AreaByUser = string.Empty;
                            }
                            else
                            {
                                modelJ.AreaByUser = dAreaByUser.ToString();
                            }

                        }
                        var fieldHeight1 = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.HeightJerusalem_1);
                        if (fieldHeight1 != null)
                        {
                            // Both heights are stored as text converted from the double value.
                            modelJ.Height1 = fieldHeight1.GetDataAsDouble().ToString();
                        }
                        var fieldHeight2 = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.HeightJerusalem_2);
                        if (fieldHeight2 != null)
                        {
                            modelJ.Height2 = fieldHeight2.GetDataAsDouble().ToString();
                        }
                        var fieldAparNum = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.AptNum);
                        if (fieldAparNum != null)
                        {
                            modelJ.ApartmentNum = fieldAparNum.GetDataAsString();
                        }
                        areaModel.AttachedData = modelJ;
                        break;
                    // TelAviv data also carries the id number, apartment, heter and height.
                    // Apartment and heter are read as integers and stored as text.
                    case AppMuniType.TelAviv:
                        AreaTelAvivModel modelTA = new AreaTelAvivModel();
                        var fieldUsageMainTlv = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.UsageMain);
                        if (fieldUsageMainTlv != null)
                        {
                            var code1 = fieldUsageMainTlv.GetDataAsInt32();
                            var codes = AAreaBrowserVM.CodesTelAviv.AAreaSettingsCollection
                                .Where(x => x.Code == code1);
                            if (codes.Count() > 0)
                            {
                                modelTA.UsageType = codes.First();
                            }
                            else
                            {
                                modelTA.UsageType = AAreaBrowserVM.CodesTelAviv.AAreaSettingsCollection.First();
                            }
                        }
                        var fieldUsagePrevTlv = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.UsagePreTelAviv);
                        if (fieldUsagePrevTlv != null)
                        {
                            var code2 = fieldUsagePrevTlv.GetDataAsInt32();
                            var codes2 = AAreaBrowserVM.CodesTelAviv.AAreaSettingsCollection
                                .Where(x => x.Code == code2);
                            if (codes2.Count() > 0)
                            {
                                modelTA.UsageTypePrev = codes2.First();
                            }
                            else
                            {
                                modelTA.UsageTypePrev = AAreaBrowserVM.CodesTelAviv.AAreaSettingsCollection.First();
                            }
                        }
                        var fieldAreaIdNum = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.AreaIdNum);
                        if (fieldAreaIdNum != null)
                        {
                            modelTA.AreaIdNum = fieldAreaIdNum.ToString();
                        }
                        var fieldAptNum = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.AptNum);
                        if (fieldAptNum != null)
                        {
                            modelTA.Apartment = fieldAptNum.GetDataAsInt32().ToString();
                        }
                        var fieldHeterNum = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.AptNum);
                        if (fieldHeterNum != null)
                        {
                            modelTA.Heter = fieldHeterNum.GetDataAsInt32().ToString();
                        }
                        var fieldHeight = RvtElementData.GetDataFieldByKey(myDataArray, DataKey.HeightJerusalem_2);
                        if (fieldHeight != null)
                        {
                            modelTA.Height = fieldHeight.GetDataAsString();
                        }
                        areaModel.AttachedData = modelTA;
                        break;
                    default:
                        break;
                }
                // Reaching here means old data existed, whether or not AttachedData was set.
                return true;
            }
            else
            {
                return false;
            }

        }

        private void ValidateAreaModelData(AAreaAreaModel model)
        {
        }

        /// <summary>
        /// Returns the Area elements of the view identified by Plan.RvtId. That id must resolve to
        /// a ViewPlan; otherwise viewPlan is null and reading its Id throws. The collector is
        /// scoped to the view, so only elements in that view are returned.
        /// </summary>
        private List<Element> GetAreaElements()
        {
            List<Element> areaList = new List<Element>();
            var viewPlan = Doc.GetElement(new Autodesk.Revit.DB.ElementId(Plan.RvtId)) as ViewPlan;
            var fColl = new FilteredElementCollector(Doc, viewPlan.Id);
            // Revit's ElementClassFilter does not accept Area directly, so the collector filters
            // on the base SpatialElement and the loop below keeps only the Area instances.
            var eFilter1 = new ElementClassFilter(typeof(SpatialElement));
            fColl.WherePasses(eFilter1);
            var areaColl = fColl.ToElements().ToList();
            foreach (var item in areaColl)
            {
                var elem = item as SpatialElement;
                if (elem is Area)
                {
                    areaList.Add(elem as Area);
                }
            }
            return areaList;
        }
    }


}
