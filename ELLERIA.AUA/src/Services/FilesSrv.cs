using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using ELLERIA.AUA.Core;
using ELLERIA.AUA.Core.Models;
using ELLERIA.AUA.Core.UpdateEvents;
using ELLERIA.AUA.PL.ViewModels;
using ELLERIA.AUA.Properties;


namespace ELLERIA.AUA.Services
{
    /// <summary>
    /// Class used for copying and deleting process files
    /// </summary>
    public class FilesSrv : IFileSrv
    {
        #region SINGLETON IMPLEMENTATION
        private static IFileSrv instance = null;
        private static readonly object padlock = new object();

        private FilesSrv()
        {

        }

        /// <summary>
        /// By calling get for this property will result
        /// in creation of FilesSrv instance if
        /// there is not one already created
        /// </summary>
        public static IFileSrv Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new FilesSrv();
                        }
                    }
                }

                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Creates a folder on a certain path if folder does not
        /// exist already
        /// </summary>
        /// <param name="pathToDir">
        /// Path where that directory will be placed 
        /// </param>
        /// <returns>
        /// True if the directory exists or the creation process was successfull
        /// </returns>
        public bool InsureDirExists(string pathToDir)
        {
            // This method never returns false. A failure to create the folder comes out as an
            // exception from Create.
            if (Directory.Exists(pathToDir))
            {
                return true;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(pathToDir);

            directoryInfo.Create();

            return true;
        }

        /// <summary>
        /// Deletes the subfolders of a folder with all their content
        /// </summary>
        /// <param name="dirPath"></param>
        public void DeleteDirectory(string dirPath)
        {
            // Only the subfolders are removed; files lying directly inside dirPath are left in
            // place. GetDirectories throws if dirPath does not exist.
            string[] subDirs = System.IO.Directory.GetDirectories(dirPath);

            // Folders insede the dirPath directory
            for (int i = 0; i < subDirs.Length; i++)
            {
                string path = subDirs[i];

                System.IO.Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Deletes a file at a certain path location
        /// </summary>
        /// <param name="filePath"></param>
        public void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                // The read-only attribute is cleared first, because File.Delete refuses to remove
                // a read-only file.
                File.SetAttributes(filePath, FileAttributes.Normal);

                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Gets a temporary file path
        /// </summary>
        /// <param name="updaterConfig">
        /// Argument to be passed to method if needed</param>
        /// <returns>
        /// Path to a location to a temporary file
        /// </returns>
        public string GetDownloadTempFilePath(UpdaterConfig updaterConfig)
        {
            return updaterConfig.FilePath;
        }

        /// <summary>
        /// Moves a file from one directory to another 
        /// </summary>
        /// <param name="src">
        /// Path to the source directory
        /// </param>
        /// <param name="trg">
        /// Path to the target directory
        /// </param>
        public void MoveFile(string src, string trg)
        {
            // File.Move throws if a file already exists at trg, so the target has to be cleared
            // beforehand.
            File.Move(src, trg);
        }

        /// <summary>
        /// Gets the absolute path to the backup dir path
        /// </summary>
        /// <returns>
        /// A string representation of the absolute path to
        /// the folder where the ezPlanning backup files are saved
        /// </returns>
        public string GetBackupDirPath()
        {
            string relativePathForBackup = @"SavedFiles\backup";

            // The relative path is resolved against the current working directory, not against the
            // executable's folder.
            return Path.GetFullPath(relativePathForBackup);
        }

        #region Copy files methods
        /// <summary>
        /// Alternate method for copy files
        /// </summary>
        /// <param name="srcDir">
        /// Path to the source files directory
        /// </param>
        /// <param name="trgDir">
        /// Path to the target files directory
        /// </param>
        public void CopyFiles(string srcDir, string trgDir)
        {
            if ((!Directory.Exists(srcDir)) || (!Directory.Exists(trgDir)))
            {
                throw new ApplicationException("Error while copying files");
            }

            RSA rsa = RSA.Instance;

            // The source hash is computed once, before any copying, and each copy pass is checked
            // against it.
            string srcTempHash = rsa.GetSHA1AsString(srcDir);

            string trgTempHash;

            // With MaxRetries at 2, at most three copy passes run. Two passes end in a delete and
            // a wait, and the third pass exits on the retries check at the loop's break test.
            int retries = MaxRetries;

            do
            {
                // Copies all files from the source directory to
                // the target directory
                if (Directory.Exists(srcDir))
                {
                    foreach (string srcFilePath in Directory.GetFiles(srcDir, "*", SearchOption.AllDirectories))
                    {
                        // The source root is stripped from each file path to rebuild the same
                        // relative path under trgDir. For example, srcDir C:\a and file
                        // C:\a\sub\x.dll give trgDir\sub\x.dll.
                        string trgFilePath = Path.Combine(trgDir, srcFilePath.Substring(srcDir.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));

                        // The folder is recreated for each file because trgDir itself may have
                        // been deleted by a previous failed pass.
                        Directory.CreateDirectory(Path.GetDirectoryName(trgFilePath));

                        File.Copy(srcFilePath, trgFilePath, true);
                    }
                }

                trgTempHash = rsa.GetSHA1AsString(trgDir);

                if ((retries <= 0) || (srcTempHash == trgTempHash))
                {
                    break;
                }
                else
                {
                    try
                    {
                        // The whole target is removed so that the next pass starts from empty,
                        // with no leftover files to skew its hash.
                        new DirectoryInfo(trgDir).Delete(true);
                    }
                    catch (Exception ex)
                    {
                        if (ex is UnauthorizedAccessException || ex is System.IO.IOException)
                        {
                            DeleteDirectory(trgDir);
                            LogSrv.Instance.Log.Debug("Exception while trying to delete folders in ", ex);
                        }

                        // Every exception raised during the delete is rethrown, so a failed delete
                        // ends the retries at once. For access and IO errors, the subfolders are
                        // removed first.
                        throw;
                    }

                    //Adding wait time
                    System.Threading.Thread.Sleep(Consts.WaitToFinishTime);
                }
            } while ((--retries > 0) || (srcTempHash != trgTempHash));

            // When the passes are used up and the hashes still differ, the copy counts as failed.
            if (srcTempHash != trgTempHash)
            {
                throw new ApplicationException("Error while copying files");
            }
        }

        public void CopyFilesProcess(MainWindowVM mainVM, string srcDir, string trgDir, CopyFilesMode mode)
        {
            // Storing the arguments for the background worker
            object[] arguments = new object[] { srcDir, trgDir, mode };

            // Each call creates a new worker, and it replaces the one stored by any earlier call.
            _backgroundWorker = new BackgroundWorker();

            // Allows the background worker to send progress reports
            _backgroundWorker.WorkerReportsProgress = true;

            //Allows the background worker to receive a request to cancel
            _backgroundWorker.WorkerSupportsCancellation = true;

            // Subscribing to the background worker events
            _backgroundWorker.DoWork += delegate (object o, DoWorkEventArgs eventArgs)
            {
                mainVM.DataSizeWritten = "Copying files ...";

                CopyFiles(srcDir, trgDir);
            };

            _backgroundWorker.RunWorkerCompleted += delegate (object o, RunWorkerCompletedEventArgs eventArgs)
            {
                // Everything went well
                if ((eventArgs.Error == null) && (!eventArgs.Cancelled))
                {
                    OnCopyFilesCompleted(this, new CopyFilesCompletedEventArgs(true, null));
                }
                // Something went wrong
                else
                {
                    if (eventArgs.Error != null)
                    {
                        LogSrv.Instance.Log.ErrorFormat("Error from background thread {0}", eventArgs.Error);
                    }

                    OnCopyFilesCompleted(this, new CopyFilesCompletedEventArgs(false, eventArgs.Error));
                }
            };

            _backgroundWorker.ProgressChanged += delegate (object o, ProgressChangedEventArgs eventArgs)
            {
                mainVM.DataPercentageWritten = eventArgs.ProgressPercentage;
            };

            // This limit applies to the whole process's thread pool, not only to this worker.
            System.Threading.ThreadPool.SetMaxThreads(1, 1);

            _backgroundWorker.RunWorkerAsync(arguments);
        }
        #endregion

        public event NotifyCopyFilesCompleted OnCopyFilesCompleted = delegate { };

        private BackgroundWorker _backgroundWorker = null;

        private const int MaxRetries = 2;

        private MainWindowVM _mainVM = null;
    }
}
