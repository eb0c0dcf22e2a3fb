/*
 * Checks a catalog server for a newer family catalog and, if the user agrees, installs it locally.
 * Execute fetches the server's metadata first, compares its Version with the metadata saved by the
 * last install, asks the user, then downloads the full catalog and writes both files. The metadata
 * file is written after the catalog file, so if the catalog write throws, the old version stays
 * recorded and the next run offers the update again. ShowDlg builds every task dialog the command
 * shows.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime.CompilerServices;
using System.IO;
using Newtonsoft.Json;
using RENTERIX.SL;
using TCADCATCOM.DL.Models;
using TCADCATCOM.SL;

namespace JALVORO.RVT.Commands
{
    using MSG = RENTERIX.MSG;

    [
        Regeneration(RegenerationOption.Manual),
        Transaction(TransactionMode.Manual)
    ]
    public class UpdateCatalogCmd : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Catalog file name inside the APP_CATALOG_DIR_NAME folder; the metadata file is kept one
        /// level up, in APP_DATA_DIR_NAME.
        /// </summary>
        private const string CATALOG_FILE_NAME = "elleria_family_catalog.json";

        private const string CATALOG_META_FILE_NAME = "elleria_family_catalog.meta.json";

        /// <summary>
        /// Asks the catalog server for its catalog's metadata; when its version is not the
        /// installed one, offers it and, if the user agrees, installs the catalog in
        /// APP_DATA\catalogs and its metadata in APP_DATA beside the add-in.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            IWebServiceSrv webSrv = new WebServiceSrv();
            CatalogInfo catInfo = webSrv.GetCatalogMetadata();
            // A null result ends the command as Failed before any local file is read or written.
            if (catInfo == null)
            {
                ShowDlg(MSG.MSG_WRN_WEB_CAT_NOT_FOUND, TaskDialogIcon.TaskDialogIconWarning, TaskDialogCommonButtons.Ok);
                return Result.Failed;
            }

            string metaPath = Path.Combine(HostApp.AssemblyDirectory, AppDefinitions.APP_DATA_DIR_NAME, CATALOG_META_FILE_NAME);
            // A missing metadata file counts as no installed catalog, so any server version is
            // offered.
            CatalogInfo installed = File.Exists(metaPath) ? JsonConvert.DeserializeObject<CatalogInfo>(File.ReadAllText(metaPath)) : null;
            // Only equality is tested, so a server version older than the installed one is offered
            // as new too.
            if (installed != null && installed.Version == catInfo.Version)
            {
                LogSrv.App.INF(MSG.MSG_INFO_WEB_NO_NEED_UPDATE);
                ShowDlg(MSG.MSG_INFO_WEB_NO_NEED_UPDATE_DLG, TaskDialogIcon.TaskDialogIconInformation, TaskDialogCommonButtons.Ok);
                return Result.Succeeded;
            }

            string question = string.Format(MSG.MSG_INFO_NEW_WEB_CATALOG, catInfo.CatalogName, catInfo.Version, catInfo.CreatedOn);
            // Any answer but Yes, including closing the dialog, cancels before the catalog
            // download.
            if (ShowDlg(question, TaskDialogIcon.TaskDialogIconInformation, TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) != TaskDialogResult.Yes)
            {
                return Result.Cancelled;
            }

            Catalog catalog = webSrv.GetCatalogData();
            if (catalog == null)
            {
                ShowDlg(MSG.MSG_INFO_NEW_WEB_CATALOG_ERR, TaskDialogIcon.TaskDialogIconWarning, TaskDialogCommonButtons.Ok);
                return Result.Failed;
            }

            string catalogDir = Path.Combine(HostApp.AssemblyDirectory, AppDefinitions.APP_CATALOG_DIR_NAME);
            // CreateDirectory does nothing when the folder already exists, so repeated updates
            // just overwrite the file.
            Directory.CreateDirectory(catalogDir);
            File.WriteAllText(Path.Combine(catalogDir, CATALOG_FILE_NAME), JsonConvert.SerializeObject(catalog, Formatting.Indented));
            File.WriteAllText(metaPath, JsonConvert.SerializeObject(catInfo, Formatting.Indented));
            ShowDlg(MSG.MSG_INFO_NEW_WEB_CATALOG_OK, TaskDialogIcon.TaskDialogIconInformation, TaskDialogCommonButtons.Ok);
            return Result.Succeeded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Returns true on every call, whatever the application state or selected categories.
            return true;
        }

        private static TaskDialogResult ShowDlg(string text, TaskDialogIcon icon, TaskDialogCommonButtons buttons)
        {
            TaskDialog taskDialog = new TaskDialog(MSG.MSG_DLG_TITLE);
            taskDialog.MainInstruction = text;
            taskDialog.MainIcon = icon;
            taskDialog.CommonButtons = buttons;
            // Warning dialogs get the warning footer; every other icon gets the info footer.
            taskDialog.FooterText = icon == TaskDialogIcon.TaskDialogIconWarning ? MSG.MSG_DLG_FOOTER_WRN : MSG.MSG_DLG_FOOTER_INFO;
            return taskDialog.Show();
        }
    }
}
