/*
 * Holds one shared set of application data models (client, status, settings and version) and
 * raises Notify when any of them changes. The models are read from and written to files in
 * DataIO.WorkingFolder. The first Instance read builds the object, and its constructor loads the
 * client and status files. The client record is then reconciled with WinRegSrv and, while it has
 * no e-mail, filled in from activation-request XML files found by a recursive scan of fixed
 * folders. Settings, status and version reads that fail are replaced by defaults that are written
 * back; the client case keeps any client it already holds. The static helpers ending in 2 mirror
 * the instance ones so the static Instance getter can repeat the client load itself.
 */
using System;
using System.IO;
using System.Linq;
using EVREDOR.COM.PL.Models;
using EVREDOR.COM.PL.Utils;

namespace EVREDOR.COM.PL.Services
{
    /// <summary>
    /// Lazily created singleton; each model property calls Notify from BaseM with its own name when
    /// the stored reference changes.
    /// </summary>
    public class AppDataSrv : BaseM
    {
        /// <summary>
        /// The lock guards only creation. After that, while the client has no e-mail, every read
        /// reruns TryLoadAppClientData, which reads the file, may write WinRegSrv and may rescan
        /// every folder, so repeated Instance calls stay costly until an e-mail is found. Passing
        /// the field by ref sets it directly, so no AppClient notification is raised for that
        /// reload.
        /// </summary>
        public static AppDataSrv Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new AppDataSrv();
                    }
                }

                if (string.IsNullOrEmpty(instance._AppClient.ClientEmail))
                {
                    TryLoadAppClientData<AppClientM>(APP_CLIENT_FILE_NAME, ref instance._AppClient);
                }

                return instance;
            }
        }

        /// <summary>
        /// Loads only the client and status files; AppSettings and AppVersion stay null until
        /// TryLoadData is called with their file names.
        /// </summary>
        public AppDataSrv()
        {
            LoadAllData();
        }

        #region File Names
        /// <summary>
        /// Names are relative to DataIO.WorkingFolder, and TryLoadData switches on these exact
        /// values, so any other name is ignored.
        /// </summary>
        public const string APP_SETTINGS_FILE_NAME = "client.data";
        public const string APP_CLIENT_FILE_NAME = "info.data";
        public const string APP_STATUS_FILE_NAME = "status.data";
        public const string APP_VERSION_FILE_NAME = "version.data";
        #endregion

        #region Private Variables
        private AppSettingsM _AppSettings;
        private AppClientM _AppClient;
        private AppStatusM _AppStatus;
        private AppVersionM _AppVersion;
        #endregion

        #region Properties
        /// <summary>
        /// Each setter compares with != and calls Notify only on a change, so assigning the object
        /// already held raises nothing.
        /// </summary>
        public AppSettingsM AppSettings
        {
            get { return _AppSettings; }
            set
            {
                if (_AppSettings != value)
                {
                    _AppSettings = value;
                    Notify("AppSettings");
                }
            }
        }

        public AppClientM AppClient
        {
            get { return _AppClient; }
            set
            {
                if (_AppClient != value)
                {
                    _AppClient = value;
                    Notify("AppClient");
                }
            }
        }

        public AppStatusM AppStatus
        {
            get { return _AppStatus; }
            set
            {
                if (_AppStatus != value)
                {
                    _AppStatus = value;
                    Notify("AppStatus");
                }
            }
        }

        public AppVersionM AppVersion
        {
            get { return _AppVersion; }
            set
            {
                if (_AppVersion != value)
                {
                    _AppVersion = value;
                    Notify("AppVersion");
                }
            }
        }
        #endregion

        #region Private Methods
        private void LoadAllData()
        {
            TryLoadData<AppClientM>(APP_CLIENT_FILE_NAME);
            TryLoadData<AppStatusM>(APP_STATUS_FILE_NAME);
        }

        /// <summary>
        /// Static counterpart of the client case in TryLoadData, working on a ref to the caller's
        /// field instead of the AppClient property. A file client with a ClientUid wins and is
        /// copied to WinRegSrv; without a ClientUid, the WinRegSrv copy replaces it entirely. Only
        /// if the result still has no e-mail is the folder scan run and the client saved to both
        /// the file and WinRegSrv. If LoadAppClient returns null, reading ClientEmail throws and
        /// the catch installs defaults. T reaches DataIO.Write only through SaveData2.
        /// </summary>
        private static void TryLoadAppClientData<T>(string fileName, ref AppClientM AppClient)
        {
            string fullFileName = string.Empty;
            try
            {
                fullFileName = Path.Combine(DataIO.WorkingFolder, fileName);
                var fi = new FileInfo(fullFileName);
                if (fi.Exists)
                    AppClient = DataIO.Read<AppClientM>(fullFileName);
                else
                    AppClient = new AppClientM();

                if (string.IsNullOrEmpty(AppClient.ClientUid))
                {
                    AppClient = WinRegSrv.Instance.LoadAppClient();
                }
                else
                {
                    WinRegSrv.Instance.SaveAppClient(AppClient);
                }

                if (string.IsNullOrEmpty(AppClient.ClientEmail))
                {
                    UpdateByRegisterData2(AppClient);
                    SaveData2<T>(AppClient, fileName);
                    WinRegSrv.Instance.SaveAppClient(AppClient);
                }
            }
            catch (Exception)
            {
                // A failure after the client was read, such as from the registry or the folder
                // scan, keeps it. Only a client that could not be read resets to defaults, which
                // overwrite both the file and the registry.
                if (AppClient != null) return;
                AppClient = new AppClientM();
                AppClient.SetDefault();
                SaveData2<T>(AppClient, fileName);
                WinRegSrv.Instance.SaveAppClient(AppClient);
            }
        }

        /// <summary>
        /// Tries to load data from file
        /// </summary>
        public void TryLoadData<T>(string fileName)
        {
            // The model that is built depends on fileName alone; T is only passed on to
            // DataIO.Write when a default or updated object is saved, and LoadAllData pairs each
            // name with its own model type. Unknown names fall to the default case and change
            // nothing, and the outer catch hides whatever the inner handlers let through.
            try
            {
                string fullFileName = string.Empty;

                switch (fileName)
                {
                    case APP_SETTINGS_FILE_NAME:

                        try
                        {
                            fullFileName = Path.Combine(DataIO.WorkingFolder, fileName);
                            AppSettings = DataIO.Read<AppSettingsM>(fullFileName);
                        }
                        catch (Exception)
                        {
                            // Any exception from the read lands here, and the defaults are written
                            // back so later loads find a file, unless SaveData fails silently.
                            AppSettings = new AppSettingsM();
                            AppSettings.SetDefault();
                            SaveData<T>(AppSettings, fileName);
                        }
                        break;

                    case APP_CLIENT_FILE_NAME:

                        try
                        {
                            fullFileName = Path.Combine(DataIO.WorkingFolder, fileName);
                            var fi = new FileInfo(fullFileName);
                            // Same order of steps as TryLoadAppClientData, but it goes through the
                            // AppClient property, so each assignment can raise Notify.
                            if (fi.Exists)
                                AppClient = DataIO.Read<AppClientM>(fullFileName);
                            else
                                AppClient = new AppClientM();

                            if (string.IsNullOrEmpty(AppClient.ClientUid))
                            {
                                AppClient = WinRegSrv.Instance.LoadAppClient();
                            }
                            else
                            {
                                WinRegSrv.Instance.SaveAppClient(AppClient);
                            }

                            if (string.IsNullOrEmpty(AppClient.ClientEmail))
                            {
                                // Fills the current AppClient object in place. If no activation
                                // file is found, the client is saved with its e-mail still empty,
                                // and the scan runs again on the next load.
                                UpdateByRegisterData();
                                SaveData<T>(AppClient, fileName);
                                WinRegSrv.Instance.SaveAppClient(AppClient);
                            }
                        }

                        catch (Exception)
                        {
                            // As in TryLoadAppClientData: a client already read is kept.
                            if (AppClient != null) break;
                            AppClient = new AppClientM();
                            AppClient.SetDefault();
                            SaveData<T>(AppClient, fileName);
                            WinRegSrv.Instance.SaveAppClient(AppClient);
                        }

                        break;

                    case APP_STATUS_FILE_NAME:

                        try
                        {
                            fullFileName = Path.Combine(DataIO.WorkingFolder, fileName);
                            AppStatus = DataIO.Read<AppStatusM>(fullFileName);
                        }
                        catch (Exception)
                        {
                            AppStatus = new AppStatusM();
                            AppStatus.SetDefault();
                            SaveData<T>(AppStatus, fileName);
                        }

                        break;

                    case APP_VERSION_FILE_NAME:

                        try
                        {
                            fullFileName = Path.Combine(DataIO.WorkingFolder, fileName);
                            AppVersion = DataIO.Read<AppVersionM>(fullFileName);
                        }
                        catch (Exception)
                        {
                            AppVersion = new AppVersionM();
                            AppVersion.SetDefault();
                            SaveData<T>(AppVersion, fileName);
                        }

                        break;

                    default:
                        break;
                }

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Writes obj to fileName under WorkingFolder. Every failure is swallowed, so callers
        /// cannot tell whether the file was written.
        /// </summary>
        public static void SaveData2<T>(object obj, string fileName)
        {
            try
            {
                DataIO.Write<T>(obj, Path.Combine(DataIO.WorkingFolder, fileName));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Instance twin of SaveData2, with the same swallow-all behavior.
        /// </summary>
        public void SaveData<T>(object obj, string fileName)
        {
            try
            {
                DataIO.Write<T>(obj, Path.Combine(DataIO.WorkingFolder, fileName));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Searches the six fixed folders and all their subfolders for files matching *.0.0.0.xml,
        /// parses them and copies the e-mail, company, first name, last name and phone of the first
        /// parsed request into AppClient. Results follow the folder list order and then the order
        /// Directory.GetFiles returns, so a match under an earlier folder wins. With no existing
        /// folder or no readable file, the client is left unchanged. An access error inside a
        /// folder tree propagates to the caller's catch.
        /// </summary>
        public static void UpdateByRegisterData2(AppClientM AppClient)
        {
            var paths = new System.Collections.Generic.List<string>()
            {
                @"C:\TekenPLUS\2021\Common\",
                @"C:\TekenPLUS\2020\Common\",
                @"C:\MagicTEAM\Common 2016\",
                @"C:\MagicTEAM\Common 2017\",
                @"C:\MagicTEAM\Common 2018\",
                @"C:\MagicTEAM\Common 2019\"
            };
            var list = FindFiles2(paths, "*.0.0.0.xml");
            var acts = GetActivationRequests2(list);

            if (acts.Count > 0)
            {

                var act = acts.First();
                AppClient.ClientEmail = act.CustomerEmail;
                AppClient.CompanyName = act.CompanyName;
                AppClient.FirstName = act.CustomerFirstName;
                AppClient.LastName = act.CustomerLastName;
                AppClient.Phone = act.CustomerPhoneNumber;

            }

        }

        /// <summary>
        /// Instance twin of UpdateByRegisterData2 that sets fields on the object held by AppClient,
        /// so no Notify is raised.
        /// </summary>
        public void UpdateByRegisterData()
        {
            var paths = new System.Collections.Generic.List<string>()
            {
                @"C:\TekenPLUS\2021\Common\",
                @"C:\TekenPLUS\2020\Common\",
                @"C:\MagicTEAM\Common 2016\",
                @"C:\MagicTEAM\Common 2017\",
                @"C:\MagicTEAM\Common 2018\",
                @"C:\MagicTEAM\Common 2019\"
            };
            var list = FindFiles(paths, "*.0.0.0.xml");
            var acts = GetActivationRequests(list);

            if (acts.Count > 0)
            {

                var act = acts.First();
                AppClient.ClientEmail = act.CustomerEmail;
                AppClient.CompanyName = act.CompanyName;
                AppClient.FirstName = act.CustomerFirstName;
                AppClient.LastName = act.CustomerLastName;
                AppClient.Phone = act.CustomerPhoneNumber;

            }
        }

        /// <summary>
        /// Concatenates the per-folder results in the order of pathList.
        /// </summary>
        private static System.Collections.Generic.List<string> FindFiles2(System.Collections.Generic.List<string> pathList, string pattern)
        {
            var allLists = new System.Collections.Generic.List<string>();

            foreach (var path in pathList)
            {
                var lst = FindFiles2(path, pattern);
                allLists.AddRange(lst);
            }

            return allLists;
        }

        private System.Collections.Generic.List<string> FindFiles(System.Collections.Generic.List<string> pathList, string pattern)
        {
            var allLists = new System.Collections.Generic.List<string>();

            foreach (var path in pathList)
            {
                var lst = FindFiles(path, pattern);
                allLists.AddRange(lst);
            }

            return allLists;
        }

        /// <summary>
        /// A missing folder yields an empty list instead of an exception; an existing one is
        /// searched recursively.
        /// </summary>
        private static System.Collections.Generic.List<string> FindFiles2(string path, string pattern)
        {
            System.Collections.Generic.List<String> list = new System.Collections.Generic.List<String>();
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                string[] fileArray = Directory.GetFiles(path, pattern, System.IO.SearchOption.AllDirectories);
                list = fileArray.ToList();
            }

            return list;
        }

        private System.Collections.Generic.List<string> FindFiles(string path, string pattern)
        {
            System.Collections.Generic.List<String> list = new System.Collections.Generic.List<String>();
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                string[] fileArray = Directory.GetFiles(path, pattern, System.IO.SearchOption.AllDirectories);
                list = fileArray.ToList();
            }

            return list;
        }

        /// <summary>
        /// Files that ReadXML cannot parse are skipped silently, so the result can be shorter than
        /// paths but keeps their order.
        /// </summary>
        public static System.Collections.Generic.List<ActivationRequest> GetActivationRequests2(System.Collections.Generic.List<string> paths)
        {
            var reqsts = new System.Collections.Generic.List<ActivationRequest>();
            foreach (var item in paths)
            {
                try
                {
                    ActivationRequest reqst = ActivationRequest.ReadXML(item);

                    reqsts.Add(reqst);
                }
                catch (Exception)
                {
                }
            }

            return reqsts;
        }
        public System.Collections.Generic.List<ActivationRequest> GetActivationRequests(System.Collections.Generic.List<string> paths)
        {
            var reqsts = new System.Collections.Generic.List<ActivationRequest>();
            foreach (var item in paths)
            {
                try
                {
                    ActivationRequest reqst = ActivationRequest.ReadXML(item);

                    reqsts.Add(reqst);
                }
                catch (Exception)
                {
                }
            }

            return reqsts;
        }
        #endregion

        #region Static Members
        /// <summary>
        /// volatile plus syncRoot back the lock in Instance; syncRoot is used for nothing else.
        /// </summary>
        private static volatile AppDataSrv instance;
        private static object syncRoot = new Object();
        #endregion
    }

}
