/*
 * Fills a project's sheet collection with the sheets that show at least one area plan belonging to
 * that project's area scheme. GetSheetElemens resolves the scheme from Project.RvtId, scans every
 * ViewSheet and keeps those that pass IsViewSheetContainsAreaPlanViewport. ElementsToModels wraps
 * each kept sheet in an AAreaSheetModel whose parent is the project, and RefreshAll appends them
 * while reporting progress.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using ELLERIA.REV.AArea.App.Data.Models;
using ELLERIA.REV.AArea.App.RevitDL.RevitElementData;
using ELLERIA.REV.AArea.App.Services;
using ELLERIA.REV.AArea.App.ViewModels;

namespace ELLERIA.REV.AArea.App.RevitDL.Managers
{
    public class SheetManager : BaseManager, IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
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
        ~SheetManager()
        {
            Dispose(false);
        }
        #region Data

        /// <summary>
        /// Set once by the constructor. Its RvtId selects the area scheme, and its AAreaSheetsColl
        /// receives the results.
        /// </summary>
        public AAreaProjectModel Project { get; private set; }
        #endregion

        #region Constructor
        public SheetManager(UIDocument uidoc, AAreaBrowserVM browser, AAreaProjectModel project) : base(uidoc, browser)
        {
            Project = project;
        }
        #endregion

        #region Fat methods

        /// <summary>
        /// Appends without clearing, so callers empty AAreaSheetsColl first, as
        /// ProjectManager.RefreshProject does. The progress text names both the project and each
        /// sheet.
        /// </summary>
        public void RefreshAll()
        {
            //
            List<Element> viewSheetList = GetSheetElemens();
            ElementsToModels(viewSheetList).ForEach(x =>
            {
                Browser.UpdateProgressBar(
                 $"{Properties.Resources.RVT_HTTP_004}{Project.Name}{Properties.Resources.RVT_HTTP_008}{x.Name}", true, false, true);
                Project.AAreaSheetsColl.Add(x);
            });
            //
            Browser.UpdateProgressBar(Properties.Resources.RVTDLG_SRFRACT_004, false, false, true);
        }
        #endregion

        #region Tool Methods
        private List<AAreaSheetModel> ElementsToModels(List<Element> viewSheetList)
        {
            List<AAreaSheetModel> modelsList = new List<AAreaSheetModel>();

            foreach (Element ele in viewSheetList)
            {
                if (ele is ViewSheet)
                {
                    modelsList.Add(this.ElementToModel(ele as ViewSheet));
                }
            }
            return modelsList;
        }
        private AAreaSheetModel ElementToModel(ViewSheet viewSheet)
        {
            // Every sheet model starts visible and points back to the owning project.
            AAreaSheetModel model = new AAreaSheetModel()
            {
                RvtId = viewSheet.Id.IntegerValue,
                Name = viewSheet.Name,
                IsVisible = true,
                Parent = Project
            };
            return model;
        }
        public List<Element> GetSheetElemens()
        {
            // The scheme is resolved once here and then compared against the viewports of every
            // sheet.
            List<Element> resList = new List<Element>();
            //
            var areaScheme = Doc.GetElement(new ElementId(this.Project.RvtId)) as AreaScheme;
            //
            FilteredElementCollector col = new FilteredElementCollector(Doc);
            ElementClassFilter sheetFilter = new ElementClassFilter(typeof(ViewSheet));
            col.WherePasses(sheetFilter);
            //
            List<Element> eleList = col.ToElements().ToList();
            foreach (var ele in eleList)
            {
                if (IsViewSheetContainsAreaPlanViewport(ele as ViewSheet, areaScheme) == true)
                {
                    resList.Add(ele);
                }
            }
            //
            return resList;
        }
        /// <summary>
        /// Returns true at the first viewport whose view is an area plan of the same scheme, so a
        /// sheet is counted once however many matching viewports it has. Viewports whose view is
        /// not a ViewPlan, and plans of other view types, are passed over.
        /// </summary>
        private bool IsViewSheetContainsAreaPlanViewport(ViewSheet sheet, AreaScheme areaScheme)
        {
            var vpIdsFromSheet = sheet.GetAllViewports();
            foreach (var vpId in vpIdsFromSheet.ToList())
            {
                var vp = Doc.GetElement(vpId) as Viewport;
                if (vp != null)
                {
                    var viewPlan = Doc.GetElement(vp.ViewId) as ViewPlan;
                    if (viewPlan != null)
                    {
                        //
                        if (viewPlan.ViewType == ViewType.AreaPlan)
                        {
                            //
                            var viewScheme = viewPlan.AreaScheme;
                            //
                            if (viewScheme.Id == areaScheme.Id)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
