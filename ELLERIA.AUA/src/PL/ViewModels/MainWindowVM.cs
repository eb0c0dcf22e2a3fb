/*
 * Drives the update window. It owns the header, body and footer view and view-model pairs, the
 * window button flags, the progress bar state and the dialog currently shown. The update steps are
 * separate public methods for downloading, backup, unzip, copying into the install folder, restore
 * and cleanup. Most of them build a service from folders held in RegeditData, subscribe a
 * completion handler that updates a RegeditData value, and then start the service.
 * IsCancelActiveProcess is the one cancel flag: the cancel command and the Esc key set it, and the
 * download flow reads it. Dialogs are shown modally through ActiveDialog, so only the latest one
 * is tracked and can be closed by CloseDialog.
 */
using ELLERIA.AUA.Core;
using ELLERIA.AUA.Core.Models;
using System;
using System.IO;
using System.Windows;
using log4net;
using Microsoft.Win32;

namespace ELLERIA.AUA.PL.ViewModels
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    
    using System.ComponentModel;
    using ELLERIA.AUA.PL.Views;

    public class MainWindowVM : ViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// DownloadUpdate downloads only Files[0] of the newest version info, and the download
        /// completion handler stores its VersionStr.
        /// </summary>
        public readonly UpdateInfoEventArgs UpdateArgs;
        /// <summary>
        /// Its UnchangeableLocalFilesNames list is passed to every FilesService copy here: backup,
        /// restore and copying of unzipped files.
        /// </summary>
        public readonly UpdaterConfig UpdaterConfig;

        // Active dialog
        private DialogWindow _activeDialog;

        // Window
        private string _windowTitle;
        /// <summary>
        /// The shared cancel flag. CancelProgress and EscKeyPressed set it to true and only the
        /// constructor sets it to false, so once it is raised it stays raised for the life of this
        /// instance.
        /// </summary>
        private bool _isCancelActiveProcess;

        /// <summary>
        /// Init sets all three title bar button flags to true.
        /// </summary>
        private bool _isHasMinimizeButton;
        private bool _isHasMaximizeButton;
        private bool _isHasCloseButton;

        // Progress bar
        private bool _isProgressBarVis;
        private string _progressStatusText;
        private bool _isBtnCancelProgressBarVis;
        private double _progressValue;
        private double _progressMaxValue;
        private double _progressMinValue;

        // Header
        private HeaderView _headerView;
        /// <summary>
        /// Each child view model receives this instance in its constructor.
        /// </summary>
        private HeaderVM _headerVM;

        // Body
        private BodyView _bodyView;
        private BodyVM _bodyVM;

        // Footer
        private FooterView _footerView;
        private FooterVM _footerVM;
        /// <summary>
        /// Init starts with the footer hidden.
        /// </summary>
        private bool _isFooterVis;

        #endregion

        public void Dispose()
        {
        }

        #region Properties

        // Active dialog
        public DialogWindow ActiveDialog { get => _activeDialog; set => Set(ref _activeDialog, value); }

        // Window
        public string WindowTitle { get => _windowTitle; set => Set(ref _windowTitle, value); }
        public bool IsCancelActiveProcess { get => _isCancelActiveProcess; set => Set(ref _isCancelActiveProcess, value); }

        public bool IsHasMinimizeButton { get => _isHasMinimizeButton; set => Set(ref _isHasMinimizeButton, value); }
        public bool IsHasMaximizeButton { get => _isHasMaximizeButton; set => Set(ref _isHasMaximizeButton, value); }
        public bool IsHasCloseButton { get => _isHasCloseButton; set => Set(ref _isHasCloseButton, value); }

        // Progress bar
        public bool IsProgressBarVis { get => _isProgressBarVis; set => Set(ref _isProgressBarVis, value); }
        public string ProgressStatusText { get => _progressStatusText; set => Set(ref _progressStatusText, value); }
        public bool IsBtnCancelProgressBarVis { get => _isBtnCancelProgressBarVis; set => Set(ref _isBtnCancelProgressBarVis, value); }
        public double ProgressValue { get => _progressValue; set => Set(ref _progressValue, value); }
        public double ProgressMaxValue { get => _progressMaxValue; set => Set(ref _progressMaxValue, value); }
        public double ProgressMinValue { get => _progressMinValue; set => Set(ref _progressMinValue, value); }

        // Header
        public HeaderView HeaderView { get => _headerView; set => Set(ref _headerView, value); }
        public HeaderVM HeaderVM { get => _headerVM; set => Set(ref _headerVM, value); }

        // Body
        public BodyView BodyView { get => _bodyView; set => Set(ref _bodyView, value); }
        public BodyVM BodyVM { get => _bodyVM; set => Set(ref _bodyVM, value); }

        // Footer
        public FooterView FooterView { get => _footerView; set => Set(ref _footerView, value); }
        public FooterVM FooterVM { get => _footerVM; set => Set(ref _footerVM, value); }
        public bool IsFooterVis { get => _isFooterVis; set => Set(ref _isFooterVis, value); }

        // Commands
        public RelayCommand CancelProgressCmd { get; private set; }

        #endregion

        #region Commands

        private void InitCommands()
        {
            // The async lambda lets a RelayCommand, which takes a synchronous action, call
            // CancelProgress. CanCancelProgress returns true, so the command is always enabled.
            CancelProgressCmd = new RelayCommand(async () => await CancelProgress(), CanCancelProgress);
        }


        #endregion

        #region Methods

        /// <summary>
        /// Only raises the flag. Nothing here stops work that is already running, so a cancel takes
        /// effect only where IsCancelActiveProcess is read, such as StartDownload and
        /// OfferCloseAfterDownload.
        /// </summary>
        private async Task CancelProgress()
        {
            IsCancelActiveProcess = true;
        }

        private bool CanCancelProgress()
        {
            return true;
        }

        /// <summary>
        /// ShowDialog returns a nullable bool, and comparing it with true turns both false and null
        /// into false. A dialog closed without a result therefore counts as a negative answer here,
        /// in ShowYesNoDialog and in ShowRetryDialog.
        /// </summary>
        public bool ShowMsgDialog(string title, string message)
        {
            // The new dialog replaces the ActiveDialog reference, so CloseDialog acts only on the
            // dialog opened most recently.
            ActiveDialog = new MessageBoxDialog(new MessageBoxDialogData(title, message));
            return ActiveDialog.ShowDialog() == true;
        }

        public bool ShowYesNoDialog(string title, string message)
        {
            ActiveDialog = new YesNoDialog(new YesNoDialogVM(title, message));
            return ActiveDialog.ShowDialog() == true;
        }

        public bool ShowRetryDialog(string title, string message)
        {
            ActiveDialog = new RetryDialog(new RetryDialogVM(title, message));
            return ActiveDialog.ShowDialog() == true;
        }

        /// <summary>
        /// Activate and Focus are called both before and after WindowState is set to Normal, so the
        /// window ends up active and focused once it is restored from a minimized state. Setting
        /// Normal also returns a maximized window to its restored size.
        /// </summary>
        public void BringToFront()
        {
            Application.Current.MainWindow.Activate();
            Application.Current.MainWindow.Focus();
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.Activate();
            Application.Current.MainWindow.Focus();
        }

        #endregion

        #region Window events

        public void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Logger.Info("Main window loaded");
        }

        public void MainWindow_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The null check lets this be called repeatedly, for example from Closing after a
        /// completion handler has already run. Clearing the reference makes any later call do
        /// nothing.
        /// </summary>
        public void CloseDialog()
        {
            if (ActiveDialog != null)
            {
                ActiveDialog.Close();
                ActiveDialog = null;
            }
        }

        /// <summary>
        /// InvokeAsync queues Close on the UI dispatcher, so this can be called from a non-UI
        /// thread and returns before the window actually closes. The MainWindow null check happens
        /// at call time; the queued lambda reads MainWindow again when it runs.
        /// </summary>
        public void CloseUpdateWindow()
        {
            if (Application.Current.MainWindow != null)
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    Application.Current.MainWindow.Close();
                });
            }
        }

        /// <summary>
        /// Closing the main window first closes any modal dialog still open through ActiveDialog.
        /// </summary>
        public void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            CloseDialog();

            Logger.Info("Main window started Closing");
        }

        public void MainWindow_Closed(object sender, EventArgs e)
        {
            Logger.Info("Main window close");
        }

        #endregion

        #region Logic

        /// <summary>
        /// Deletes the temp folder recursively so the package lands in a fresh folder. If the
        /// delete throws, the exception is swallowed and the download still goes into the same
        /// folder.
        /// </summary>
        public void DownloadUpdate()
        {
            string folder = RegeditData.TempDir;

            if (Directory.Exists(RegeditData.TempDir))
            {
                try
                {
                    Directory.Delete(RegeditData.TempDir, true);
                }
                catch (Exception e)
                {

                }
            }

            // Download only the first file. See UpdaterConfig for more info
            DownloadService downloadSrv = new DownloadService("MainFile", UpdateArgs.NewestVersionInfo.Files[0], folder, "Downloading package");
            // The handler is attached before the download starts, so a completion raised during
            // DownloadSyncCancelable is not missed.
            downloadSrv.OnDownloadCompleted += DownloadSrv_OnDownloadCompleted;

            Logger.Info($"Begin download {downloadSrv}");
            downloadSrv.DownloadSyncCancelable();
        }

        /// <summary>
        /// Stores the downloaded version as current, sets Completed to 0 and closes whatever dialog
        /// ActiveDialog points at.
        /// </summary>
        private void DownloadSrv_OnDownloadCompleted()
        {
            Logger.Info("Download completed.");

            // All fine, update the version in the registry!
            RegeditData.CurrentVersion = UpdateArgs.NewestVersionInfo.VersionStr;
            RegeditData.Completed = 0;

            CloseDialog();
        }

        /// <summary>
        /// Copies InstallDir into BackupDir, passing UnchangeableLocalFilesNames in the same way as
        /// every other copy here.
        /// </summary>
        public void BackupFiles()
        {
            // All good. Now copy all local files to backup location.
            FilesService filesSrv = new FilesService(RegeditData.InstallDir, RegeditData.BackupDir);
            filesSrv.OnCopyFilesCompleted += FilesSrv_OnCopyFilesCompleted;
            Logger.Info($"Begin backup files {filesSrv}");
            filesSrv.CopyFiles(true, UpdaterConfig.UnchangeableLocalFilesNames);
        }

        /// <summary>
        /// Runs only when the backup copy reports completion, so InstallFilesCopied is cleared only
        /// after a finished backup.
        /// </summary>
        private void FilesSrv_OnCopyFilesCompleted()
        {
            Logger.Info("Backup of install dir finished");

            // Files in backup directory, so we won't need InstallFilesCopied flag
            RegeditData.InstallFilesCopied = null;
        }

        /// <summary>
        /// The mirror of BackupFiles: BackupDir is the source and InstallDir the destination, with
        /// the same arguments. BackupFilesCopied is cleared once the copy completes.
        /// </summary>
        public void RestoreFilesFromBackup()
        {
            FilesService restoreSrv = new FilesService(RegeditData.BackupDir, RegeditData.InstallDir);
            restoreSrv.OnCopyFilesCompleted += () =>
            {
                Logger.Info("Files restored from backup");
                RegeditData.BackupFilesCopied = null;
            };

            Logger.Info($"Begin restore from backup {restoreSrv}");
            restoreSrv.CopyFiles(true, UpdaterConfig.UnchangeableLocalFilesNames);
        }

        /// <summary>
        /// Extraction works inside TempDir, where DownloadUpdate placed the package. On completion,
        /// ZipSrv_OnExtractZipCompleted clears FilesCleaned.
        /// </summary>
        public void UnzipFiles()
        {
            // We will unzip the files now.
            ZipService zipSrv = new ZipService(RegeditData.TempDir);
            zipSrv.OnExtractZipCompleted += ZipSrv_OnExtractZipCompleted;

            Logger.Info($"Begin extracting update files {zipSrv}");
            zipSrv.ExtractFiles();
        }

        private void ZipSrv_OnExtractZipCompleted()
        {
            RegeditData.FilesCleaned = null;
        }

        public void CopyUnzippedFiles()
        {
            // Copy new files and delete not used after that
            FilesService filesSrv = new FilesService(RegeditData.TempDir, RegeditData.InstallDir);
            // The pattern matches zip archives directly in TempDir, so the downloaded package
            // itself is not copied into the install folder; only the extracted content is.
            filesSrv.IgnoreFiles = $@"{RegeditData.TempDir}\*.zip";
            filesSrv.OnCopyFilesCompleted += () =>
            {
                Logger.Info("Copy new files from temp to install finished");
                RegeditData.InstallFilesCopied = null;
            };

            Logger.Info($"Begin copying update files {filesSrv}");
            filesSrv.CopyFiles(true, UpdaterConfig.UnchangeableLocalFilesNames);
        }

        /// <summary>
        /// FilesCleaned is cleared only when TempDir existed at the check, and it is cleared even
        /// if Delete threw. If the folder is already missing, FilesCleaned is left untouched.
        /// </summary>
        public void CleanTemporaryFiles()
        {
            // Back files copied, so we don't need folder with them
            if (Directory.Exists(RegeditData.TempDir))
            {
                try
                {
                    Directory.Delete(RegeditData.TempDir, true);
                    Logger.Info("Temp folder deleted");
                }
                catch (Exception e)
                {
                }

                RegeditData.FilesCleaned = null;
            }

        }

        /// <summary>
        /// Only writes a log entry.
        /// </summary>
        public void RanInstallerFile()
        {
            Logger.Info("Installer file started");
        }

        /// <summary>
        /// Downloads, returns early if the cancel flag is set, otherwise offers to close the
        /// window, and then awaits Delay1Sec. Because the method is async void, a caller cannot
        /// await it or catch its exceptions.
        /// </summary>
        private async void DownloadAndOfferClose()
        {
            StartDownload();

            if (IsCancelActiveProcess)
                return;

            OfferCloseAfterDownload();

            await MainAppLogic.Instance.DownloadService.Delay1Sec();
        }

        /// <summary>
        /// Returns true when the download ran without the cancel flag being raised.
        /// DownloadAndOfferClose ignores this result and reads the flag itself.
        /// </summary>
        private bool StartDownload()
        {
            DownloadUpdate();
            return !IsCancelActiveProcess;
        }

        /// <summary>
        /// The check is repeated here, so this method does nothing after a cancel even when it is
        /// called on its own.
        /// </summary>
        private void OfferCloseAfterDownload()
        {
            if (!IsCancelActiveProcess)
            {
                BringToFront();

                YesNoDialogVM dialogVM = new YesNoDialogVM("Files downloaded",
                    "The update package was successfully downloaded. Close the application?");
                ActiveDialog = new YesNoDialog(dialogVM);
                // Topmost keeps the question above other windows, after BringToFront has restored
                // and focused the main window.
                ActiveDialog.Topmost = true;

                // close only if uer wish
                if (ActiveDialog.ShowDialog() == true)
                {
                    // Only an explicit Yes closes the window. No, or closing the dialog, leaves
                    // the update window open.
                    CloseUpdateWindow();
                }
            }
        }
        #endregion

        /// <summary>
        /// UpdateArgs and UpdaterConfig are assigned before the child view models are created, and
        /// each child receives this instance while construction is still under way. Init runs last
        /// to set window, progress and command state.
        /// </summary>
        public MainWindowVM(UpdateInfoEventArgs args, UpdaterConfig updaterConfig)
        {
            UpdateArgs = args;
            UpdaterConfig = updaterConfig;
            
            IsCancelActiveProcess = false;

            HeaderView = new HeaderView();
            HeaderVM = new HeaderVM(this);
            
            BodyView = new BodyView();
            BodyVM = new BodyVM(this);

            FooterView = new FooterView();
            FooterVM = new FooterVM(this);

            Init();
        }

        private void Init()
        {
            IsHasMinimizeButton = true;
            IsHasMaximizeButton = true;
            IsHasCloseButton = true;

            IsProgressBarVis = false;
            IsBtnCancelProgressBarVis = true;
            IsFooterVis = false;

            InitCommands();
        }

        /// <summary>
        /// Esc sets the same flag as the cancel command, so both cancel the same way.
        /// </summary>
        public void EscKeyPressed()
        {
            IsCancelActiveProcess = true;
        }
    }
}
