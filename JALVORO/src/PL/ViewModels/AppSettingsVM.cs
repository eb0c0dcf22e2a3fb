/*
 * Backs a settings dialog by wrapping one AppSettingsM and sharing its catalog collection with the
 * view. The selected combobox index drives the IsCurrentCatalog flag of every catalog through one
 * setter, so the index and the flags stay in step. Commands remove the default-flagged catalog,
 * run a catalog import with or without saving through a fresh CDownLoadFromLinxPgVM, and pick the
 * catalogs root folder. The constructor sets AppSettings before reading its collection, and the
 * commands exist only once it has run.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Linq;
using TCADCATCOM.PL.ViewModels;
using JALVORO.Common;
using JALVORO.CommonUtils;
using TCADCATCOM.PL.Models;
using TCADCATCOM.ELLERIADownLoads;
using TCADCATCOM.ELLERIADownLoads.LinxPg;

namespace JALVORO.PL.ViewModels;

public class AppSettingsVM : BaseDialogVM
{
    #region Private properties
    private AppSettingsM _appSettings;
    private ObservableCollection<CatalogInfoM> _catalogInfoMColl;
    private CatalogInfoM _activeCatalogInfo;
    private int activeCatalogSelectedIndex;
    #endregion
    /// <summary>
    /// App settings model
    /// </summary>
    public AppSettingsM AppSettings
    {
        get => _appSettings;
        set => SetProperty(ref _appSettings, value);
    }
    /// <summary>
    /// All catalogs info.
    /// </summary>
    public ObservableCollection<CatalogInfoM> CatalogInfoMColl
    {
        get => _catalogInfoMColl;
        set => SetProperty(ref _catalogInfoMColl, value);
    }
    /// <summary>
    /// Active catalog info.
    /// </summary>
    public CatalogInfoM ActiveCatalogInfo
    {
        get => _activeCatalogInfo;
        set => SetProperty(ref _activeCatalogInfo, value);
    }
    /// <summary>
    /// Active catalog index in combobox.
    /// </summary>
    private void changeIndex()
    {
        // Syncs the index from the flags. The first catalog flagged current sets the index, and
        // the index setter then rewrites all flags to match. With no flagged catalog the index is
        // left unchanged.
        var first = CatalogInfoMColl.FirstOrDefault(c => c.IsCurrentCatalog);
        if (first != null)
            ActiveCatalogSelectedIndex = CatalogInfoMColl.IndexOf(first);
    }
    /// <summary>
    /// Active catalog index in combobox.
    /// </summary>
    public int ActiveCatalogSelectedIndex
    {
        get
        {
            return activeCatalogSelectedIndex;
        }
        set
        {
            // The new value is stored and announced first. An index outside the list, such as -1
            // when the combobox has no selection, then returns without touching any flag.
            SetProperty(ref activeCatalogSelectedIndex, value);
            if (activeCatalogSelectedIndex < 0 || activeCatalogSelectedIndex >= CatalogInfoMColl.Count)
                return;
            foreach (var item in CatalogInfoMColl)
            {
                // Matching is by Name, so every entry that shares the selected name is flagged.
                // With names A, B, C and index 1, B becomes current and A and C are cleared.
                if(CatalogInfoMColl[activeCatalogSelectedIndex].Name == item.Name)
                {
                    item.IsCurrentCatalog = true;
                    continue;
                }
                item.IsCurrentCatalog = false;
            }
        }
    }
    public RelayCommand DeleteCatalogCmd { get; private set; }
    public RelayCommand CatConvertFromXlsxToJsonCmd { get; private set; }
    public RelayCommand CatConvertFromXlsxToJsonWithSaveCmd { get; private set; }
    public RelayCommand SelectCatalogsRootPathCmd { get; private set; }

    private void _initCommands()
    {
        DeleteCatalogCmd = new RelayCommand(OnDeleteCatalog, CanDeleteCatalog);
        CatConvertFromXlsxToJsonCmd = new RelayCommand(OnCatConvertFromXlsxToJson, CanCatConvertFromXlsxToJson);
        CatConvertFromXlsxToJsonWithSaveCmd = new RelayCommand(OnCatConvertFromXlsxToJsonWithSave, CanCatConvertFromXlsxToJsonWithSave);
        SelectCatalogsRootPathCmd = new RelayCommand(OnSelectCatalogsRootPath, CanSelectCatalogsRootPath);
    }

    private void OnDeleteCatalog()
    {
        // Removes the first catalog flagged IsDefault. When none is flagged, the collection and
        // the active catalog stay as they are.
        CatalogInfoM first = CatalogInfoMColl.FirstOrDefault(c => c.IsDefault);
        if (first != null)
        {
            _ = CatalogInfoMColl.Remove(first);
            // Keeps an existing active catalog unless it was the one removed; otherwise picks the
            // first entry still flagged current.
            if (ActiveCatalogInfo == first)
                ActiveCatalogInfo = null;
            ActiveCatalogInfo ??= CatalogInfoMColl.FirstOrDefault(c => c.IsCurrentCatalog);
            // Falls back to the first entry, if any is left after the removal.
            if (ActiveCatalogInfo == null && CatalogInfoMColl.Count > 0)
                CatalogInfoMColl[0].IsCurrentCatalog = true;
        }
    }
    private bool CanDeleteCatalog()
    {
        return true;
    }
    private void OnCatConvertFromXlsxToJsonWithSave()
    {
        // Each run builds a new model and view model from the current settings, so nothing carries
        // over between imports.
        var mdl = new CDownLoadFromLinxPgM(AppSettings);
        var vm = new CDownLoadFromLinxPgVM(mdl);

        vm.ImportJsonCatalogMWithSave();
    }
    private bool CanCatConvertFromXlsxToJsonWithSave()
    {
        return true;
    }
    private void OnCatConvertFromXlsxToJson()
    {
        var mdl = new CDownLoadFromLinxPgM(AppSettings);
        var vm = new CDownLoadFromLinxPgVM(mdl);
        vm.ImportJsonCatalogM();
    }
    private bool CanCatConvertFromXlsxToJson()
    {
        return true;
    }
    private void OnSelectCatalogsRootPath()
    {
        // The folder dialog opens at the current root. A blank result, as on cancel, leaves the
        // setting unchanged.
        string selectedFolder = FileUtils.MyGetFolderDlg(this.AppSettings.CatalogsRootPath);
        if(!string.IsNullOrWhiteSpace(selectedFolder))
        {
            AppSettings.CatalogsRootPath = selectedFolder + '\\';
            // Change is raised for the whole AppSettings property, so bindings that go through it
            // re-read the new path.
            OnPropertyChanged(nameof(AppSettings));
        }
    }
    private bool CanSelectCatalogsRootPath()
    {
        return true;
    }
    public AppSettingsVM(AppSettingsM model)
    {
        AppSettings = model;
        // Takes the model's own collection instance, so removals made here also change the model's
        // catalog list.
        CatalogInfoMColl = AppSettings.CatalogInfoMColl;
        _initCommands();
    }
}
