/*
 * Runs one update cycle for the installed application. The public Start checks the local info file
 * through TryCleanDelayData, then the private Start posts a request to the update server through
 * CheckUpdate and waits up to UpdateProcessTimeOut seconds for it. It then compares versions in
 * CheckUpdateAvailability and hands the result to StartUpdate, which installs silently or shows
 * the dialog depending on UConfig.AppUpdateMode. Every member reads the static UConfig, so the
 * constructor must run first. The static UpdateStatus is shared between IsUpdateAvailable and
 * Start. Outcomes are reported through Environment.ExitCode.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using MahApps.Metro.Controls;
using System.Windows;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Threading;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System.Security.AccessControl;
using System.Security.Principal;
using API.ViewModels.Log;
using System.Xml;
using System.Xml.Serialization;
using DAL.XML_Converter.EntityContracts;
using ELLERIA.AUA.Core.Models;
using ELLERIA.AUA.BLL.Utils.Common;
using ELLERIA.AUA.Core.Httpserver;
using ELLERIA.AUA.Utils;
using ELLERIA.AUA.PL.Views;
using ELLERIA.AUA.BLL.Utils.WebAPIHttpUtils;

namespace ELLERIA.AUA
{
    public class Main
    {
        /// <summary>
        /// Static and set by the constructor, so constructing another Main replaces the
        /// configuration seen by every instance and by the static Exit.
        /// </summary>
        public static UpdaterConfig UConfig { get; private set; }
        public static MainWindow MainWindow { get; private set; }
        /// <summary>
        /// Only IsUpdateAvailable assigns this. It is InProgress while its worker runs and
        /// Undefined once the worker completes. The private Start refuses to run unless it is
        /// Undefined.
        /// </summary>
        public static UpdateStatus UpdateStatus { get; private set; }

        public Main(UpdaterConfig config)
        {
            UConfig = config;
        }

        /// <summary>
        /// A non-empty installTrgPath overrides the configured install path before anything else
        /// runs. If the local JSON path is empty or the file does not exist, the method returns
        /// false without setting an exit code.
        /// </summary>
        public bool Start(string localJsonPath, string installTrgPath)
        {
            if (!string.IsNullOrEmpty(installTrgPath))
            {
                UConfig.inst_path = installTrgPath;
            }

            // TryCleanDelayData also serves as the existence check: it returns true only when the
            // JSON file is present.
            if (TryCleanDelayData(localJsonPath))
            {
                var localInfo = new LocalAppInfo(localJsonPath);
                return Start(localInfo);
            }
            return false;
        }

        /// <summary>
        /// Returns true whenever the file exists, whatever its recorded status. The update control
        /// data file is deleted only when the status is Completed, which StartUpdate and
        /// DownloadAndInstallUpdate write after a successful install.
        /// </summary>
        public bool TryCleanDelayData(string localJsonPath)
        {
            if (false == string.IsNullOrEmpty(localJsonPath)
                && File.Exists(localJsonPath))
            {
                var localInfo = new LocalAppInfo(localJsonPath);
                if (UpdateStatus.Completed == localInfo.UpdateStatus)
                {
                    if (File.Exists(UConfig.updateControlDataBasePath))
                    {
                        File.Delete(UConfig.updateControlDataBasePath);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the same decision chain as the private Start, but on a BackgroundWorker, while the
        /// calling thread blocks on waitOk. When an update applies it also runs StartUpdate, so
        /// true means the install path reported success, not merely that a newer version exists. It
        /// does not check whether another update is already in progress.
        /// </summary>
        public bool IsUpdateAvailable(string localJsonPath)
        {
            if (false == string.IsNullOrEmpty(localJsonPath))
            {
                bool result = false;
                var localInfo = new LocalAppInfo(localJsonPath);
                var waitOk = new AutoResetEvent(false);
                var bW = new BackgroundWorker();
                bW.DoWork += (object sender, DoWorkEventArgs args) =>
                {
                    try
                    {
                        var updateResponse = CheckUpdate(localInfo);
                        // Task.Wait takes milliseconds, so a timeout of 30 seconds becomes 30000.
                        // The && short-circuit matters: a failed result has no UpdateInfo member,
                        // so UpdateInfo is touched only after Result is Completed. A timeout or a
                        // failed check both give exit code 1.
                        if ((updateResponse.Wait(UConfig.UpdateProcessTimeOut * 1000)) &&
                            (Result.Completed == updateResponse.Result.Result))
                        {
                            // A non-zero StatusCode comes straight from the server response copied
                            // in CheckUpdate.
                            if (0 != updateResponse.Result.UpdateInfo.StatusCode)
                            {
                                Environment.ExitCode = 2; // internal update retriewal error
                            }
                            else if (null !=
                                (updateResponse.Result.UpdateInfo.AppPackageControl as AppPackageControlViewModel))
                            {
                                if (CheckUpdateAvailability(localInfo, updateResponse.Result.UpdateInfo))
                                {
                                    result = StartUpdate(updateResponse.Result.UpdateInfo);
                                }
                                else
                                {
                                    Environment.ExitCode = 4; // app is up to dat
                                }
                            }
                            else
                            {
                                Environment.ExitCode = 3; // internal update info interpreter error
                            }
                        }
                        else
                        {
                            Environment.ExitCode = 1; // internal update retriewal timeout
                        }
                    }
                    finally
                    {
                        // Signalled here, on the worker thread, so a caller that waits on a UI thread is not blocked.
                        waitOk.Set();
                    }
                };
                // This handler resets the status so a later Start is allowed. Because waitOk is
                // set inside DoWork, the handler can run after this method has already returned,
                // so a caller may briefly still see InProgress.
                bW.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
                {
                    UpdateStatus = UpdateStatus.Undefined;
                };
                // Set before RunWorkerAsync so the status covers the whole time the worker runs.
                UpdateStatus = UpdateStatus.InProgress;
                bW.RunWorkerAsync();

                waitOk.WaitOne();
                return result;
            }
            return false;
        }

        /// <summary>
        /// The synchronous twin of IsUpdateAvailable, gated on UpdateStatus. A null localInfo
        /// returns false without any exit code. Exit code 99 is used when a check is already
        /// running.
        /// </summary>
        private bool Start(LocalAppInfo localInfo)
        {
            if (null != localInfo)
            {
                if (UpdateStatus.Undefined == UpdateStatus)
                {
                    var updateResponse = CheckUpdate(localInfo);
                    if ((updateResponse.Wait(UConfig.UpdateProcessTimeOut * 1000)) &&
                        (Result.Completed == updateResponse.Result.Result))
                    {
                        if (0 != updateResponse.Result.UpdateInfo.StatusCode)
                        {
                            Environment.ExitCode = 2; // internal update retriewal error
                        }
                        else if (null !=
                            (updateResponse.Result.UpdateInfo.AppPackageControl as AppPackageControlViewModel))
                        {
                            if (CheckUpdateAvailability(localInfo, updateResponse.Result.UpdateInfo))
                            {
                                return StartUpdate(updateResponse.Result.UpdateInfo);
                            }
                            else
                            {
                                Environment.ExitCode = 4; // app is up to dat
                            }
                        }
                        else
                        {
                            Environment.ExitCode = 3; // internal update info interpreter error
                        }
                    }
                    else
                    {
                        Environment.ExitCode = 1; // internal update retriewal timeout
                    }
                }
                else
                {
                    Environment.ExitCode = 99; // another update is active
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a dynamic anonymous object with one of two shapes: {Result = Completed,
        /// UpdateInfo} on success, or {Result = Failed} otherwise. Callers must test Result before
        /// reading UpdateInfo. A non-OK HTTP status or a null deserialized response skips the catch
        /// blocks and reaches the failure path with an empty exMsg.
        /// </summary>
        private async Task<dynamic> CheckUpdate(LocalAppInfo localInfo)
        {
            string exMsg = string.Empty;
            try
            {
                var requestData = GetTMessangerData(localInfo);
                if (null != requestData)
                {
                    var baseUri = new Uri($"{UConfig.updateServerRootUrl}");
                    var serializedRqData = JsonConvert.SerializeObject(requestData);
                    using (var httpWebClient = new WebAPIHttpHelper2(baseUri))
                    {
                        // .Result blocks until the POST finishes. A transport failure surfaces as
                        // an AggregateException and is handled below.
                        var response = httpWebClient.PostAsync(UConfig.updateServerUrlPath,
                            new StringContent(serializedRqData, System.Text.Encoding.UTF8, "application/json")).Result;

                        if (System.Net.HttpStatusCode.OK == response.StatusCode)
                        {
                            var responseJson = await response.Content.ReadAsStringAsync();
                            var responseData = JsonConvert.DeserializeObject<AppUpdateResponseViewModel>(responseJson);
                            if (null != responseData)
                            {
                                // Throws when the server sent an ErrorMessage. The general catch
                                // turns that into a Failed result, with the code and description
                                // logged.
                                CheckResponse(responseData);
                                // A response missing AppUpdateInfo, AppCastData or version info
                                // throws NullReferenceException here and also ends as Failed.
                                // Mandatory.UpdateMode is always set to Silent, and UpdateStatus
                                // is stored as the long value of Undefined.
                                var args = new UpdateInfoEventArgs()
                                {
                                    CurrentVersion = responseData.AppUpdateInfo.AppCastData.
                                    LAppVersionInfo.LatestAppVersion.ToString(),
                                    ChangeLogURL = responseData.AppUpdateInfo.AppCastData.
                                    LAppVersionInfo.ChangelogURL,
                                    DownloadURL = responseData.AppUpdateInfo.AppPackageControl.FileURL,
                                    UpdateStatus = (long)UpdateStatus.Undefined,
                                    Mandatory = new Mandatory()
                                    {
                                        Value = responseData.AppUpdateInfo.AppCastData.MandatoryUpdate,
                                        UpdateMode = UpdateMode.Silent,
                                        MinimumVersion = responseData.AppUpdateInfo.AppCastData.
                                        LAppVersionInfo.MinimumAppVersion.ToString(),
                                    },
                                    AppPackageControl = new AppPackageControlViewModel()
                                    {
                                        FileURL = responseData.AppUpdateInfo.AppPackageControl.FileURL,
                                        FileSize = responseData.AppUpdateInfo.AppPackageControl.FileSize,
                                        FileCheckingData = responseData.AppUpdateInfo.AppPackageControl.
                                        FileCheckingData,
                                    },
                                    AppCastData = responseData.AppUpdateInfo.AppCastData,
                                    ErrorMsg = responseData.AppUpdateInfo.ErrorMsg,
                                    StatusCode = responseData.AppUpdateInfo.StatusCode
                                };

                                return new
                                {
                                    Result = Result.Completed,
                                    UpdateInfo = args
                                };
                            }
                        }
                    }
                }
            }
            catch (AggregateException ex)
            {
                // The predicate returns true for every inner exception, so all of them count as
                // handled and nothing is rethrown. Each one's message and stack trace are appended
                // to exMsg.
                ex.Handle((x) =>
                {
                    exMsg += $"message: {x.Message}; Stack Trace: {x.StackTrace}\r\n";
                    return true;
                });
            }
            catch (Exception ex)
            {
                exMsg = $"message: {ex.Message}; Stack Trace: {ex.StackTrace}\r\n";
            }

            // Frame 0 of a new StackTrace is the method executing this line, so only its name is
            // recorded as the location.
            string err_msg = string.Format("Type: {0}, message: {1}, Stack Trace: {2}",
                typeof(Main).Name, exMsg, new StackTrace(true).GetFrame(0)?.GetMethod()?.Name);

            UConfig.LogMessage(err_msg);
            Logger.Auditor.Error(err_msg);

            return new
            {
                Result = Result.Failed
            };
        }

        /// <summary>
        /// Chooses behaviour from AppUpdateMode. MessangerOnly downloads and installs silently and
        /// returns the real outcome. Manual and Wizard show the update dialog. Any other mode is
        /// logged as unsupported and returns false without setting an exit code.
        /// </summary>
        private bool StartUpdate(UpdateInfoEventArgs args)
        {
            if (UConfig.AppUpdateMode == UpdateModeType.MessangerOnly)
            {
                Logger.Auditor.Info($"Update mode : {UConfig.AppUpdateMode}");
                // Both windows are created hidden. The MainWindow instance supplies the
                // WebAPIService, which runs only for the duration of the install.
                var wWindow = new System.Windows.Window() { Visibility = Visibility.Hidden };
                var mWindow = new MainWindow() { Visibility = Visibility.Hidden };
                mWindow.WebAPIService.Start();
                bool result = DownloadAndInstallUpdate(args);
                // Writes Completed to the configured local info file after a successful install.
                // DownloadAndInstallUpdate may already have written the same value.
                var localInfo = LocalAppInfo.ReadFromFile(UConfig.localInfoFullPath);
                if (result && null != localInfo)
                {
                    localInfo.UpdateStatus = UpdateStatus.Completed;
                    localInfo.WriteToFile(UConfig.localInfoFullPath);
                }
                mWindow.WebAPIService.Stop();
                mWindow.CanClose = true;
                mWindow.Close();
                wWindow.Close();
                return result;
            }
            else if ((UpdateModeType.Manual == UConfig.AppUpdateMode) ||
                (UpdateModeType.Wizard == UConfig.AppUpdateMode))
            {
                Logger.Auditor.Info($"Update mode : {UConfig.AppUpdateMode}");
                var wWindow = new System.Windows.Window() { Visibility = Visibility.Hidden };
                var mWindow = new MainWindow() { Visibility = Visibility.Hidden };

                var waitOk = new AutoResetEvent(false);

                // Any UpdateInfoEventArgs sent through the default Messenger closes both windows
                // and releases waitOk.
                Messenger.Default.Register<UpdateInfoEventArgs>(
                                    this,
                                    (action) =>
                                    {
                                        mWindow.Close();
                                        wWindow.Close();
                                        waitOk.Set();
                                    });

                mWindow.WebAPIService.Start();
                // Only Wizard mode blocks here, and only until such a message arrives; if none is
                // ever sent, the call does not return. Manual mode goes straight to the dialog.
                if (UConfig.AppUpdateMode == UpdateModeType.Wizard)
                {
                    waitOk.WaitOne();
                }
                // ShowUpdateDialog always returns true, so Manual and Wizard report success
                // whatever the dialog later does.
                var result = ShowUpdateDialog(args);
                mWindow.WebAPIService.Stop();
                mWindow.CanClose = true;
                mWindow.Close();
                wWindow.Close();
                return result;
            }
            else
            {
                Logger.Auditor.Error($"Update mode : {UConfig.AppUpdateMode} is not supported!");
            }
            return false;
        }

        /// <summary>
        /// With no package information there is nothing to download, and the method returns true.
        /// Otherwise it takes two blocking phases on one AutoResetEvent: download and rename, then
        /// extract. Success is decided by the extraction result.
        /// </summary>
        private bool DownloadAndInstallUpdate(UpdateInfoEventArgs args)
        {
            if (null != args.AppPackageControl)
            {
                SetMandatory(args);

                Logger.Auditor.Info($"Downloading new version {args.CurrentVersion}... ");

                var waitOk = new AutoResetEvent(false);

                // The expected size and checking data go to the downloader. The callback receives
                // whether the download succeeded.
                PL.Views.MainWindow.DownloadFileFromURL(args.AppPackageControl.FileURL,
                    UConfig.downladedAppPackageFullPath,
                    args.AppPackageControl.FileSize,
                    args.AppPackageControl.FileCheckingData,
                    (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            try
                            {
                                // File.Move throws if the destination already exists or the source
                                // is missing. The exception is only logged, and the later
                                // existence check decides whether extraction runs.
                                File.Move(UConfig.downladedAppPackageFullPath, UConfig.extractedAppPackageFullPath);
                            }
                            catch (Exception ex)
                            {
                                UConfig.LogMessage(ex.Message);
                                Logger.Auditor.Error(ex.Message);
                            }
                        }
                        // Set on both success and failure, so the WaitOne below always returns
                        // once the callback fires.
                        waitOk.Set();
                    });

                waitOk.WaitOne();

                // The package must be at the extracted path to continue. After a failed download
                // or rename it is not there, so the method returns false.
                if (File.Exists(UConfig.extractedAppPackageFullPath))
                {
                    var dRecord = PL.Views.MainWindow.ExtractFiles(
                        UConfig.extractedAppPackageFullPath,
                        UConfig.currentAppFolder,
                        finishCallback: () =>
                        {
                            // waitOk is set before the archive is deleted and the registry is
                            // written. The waiting thread can therefore resume while those two
                            // steps are still running.
                            waitOk.Set();
                            File.Delete(UConfig.extractedAppPackageFullPath);
                            UseRegSettings(args);
                        });

                    // Reuses the same event. It reset itself when the first WaitOne consumed the
                    // earlier signal, so this waits for the extraction callback only.
                    waitOk.WaitOne();
                    var localInfo = LocalAppInfo.ReadFromFile(UConfig.localInfoFullPath);
                    if (dRecord.result && null != localInfo)
                    {
                        localInfo.UpdateStatus = UpdateStatus.Completed;
                        localInfo.WriteToFile(UConfig.localInfoFullPath);
                    }

                    return dRecord.result;
                }
                else
                {
                    Logger.Auditor.Error($"File: {UConfig.extractedAppPackageFullPath} is not found");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Dispatcher.Invoke runs the dialog calls synchronously on the application's UI thread.
        /// This requires Application.Current to exist. The return value is always true.
        /// </summary>
        private bool ShowUpdateDialog(UpdateInfoEventArgs args)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                PL.Views.UpdateDialog.login(args, this.GetType().Name);
                PL.Views.UpdateDialog.DownloadAndInstall();
            }));

            return true;
        }

        /// <summary>
        /// Logs to both sinks, pauses one second, then kills the current process. Kill ends the
        /// process at once, so no finally blocks or normal shutdown code run after it.
        /// </summary>
        public static void Exit()
        {
            UConfig.LogMessage($"App: [{Main.UConfig.CompanyName}, {Main.UConfig.AppName}] is shutting down.");
            Logger.Auditor.Info($"App: [{Main.UConfig.CompanyName}, {Main.UConfig.AppName}] is shutting down.");
            Thread.Sleep(1000);
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Writes the three values only when the key already exists under HKEY_LOCAL_MACHINE, and
        /// never creates it. Writing there normally needs administrative rights.
        /// </summary>
        private void UseRegSettings(UpdateInfoEventArgs args)
        {
            if (RegistryHelper.IsKeyExist(Registry.LocalMachine, UConfig.RegKeyPath))
            {
                RegistryHelper.Add(Registry.LocalMachine, UConfig.RegKeyPath, "CurrentVersion", args.CurrentVersion);
                RegistryHelper.Add(Registry.LocalMachine, UConfig.RegKeyPath, "ChangeLogURL", args.ChangeLogURL);
                RegistryHelper.Add(Registry.LocalMachine, UConfig.RegKeyPath, "UpdateURL", UConfig.appCastDataUrl);
            }
        }

        /// <summary>
        /// Only logs; it changes no state. CheckUpdate always sets UpdateMode to Silent, so from
        /// that path the Silent branch is the one reached.
        /// </summary>
        private void SetMandatory(UpdateInfoEventArgs args)
        {
            if (!string.IsNullOrEmpty(args.CurrentVersion))
            {
                if (args.Mandatory.Value)
                {
                    Logger.Auditor.Info($"App update is mandatory, mode: {args.Mandatory.UpdateMode}");
                    switch (args.Mandatory.UpdateMode)
                    {
                        case UpdateMode.Silent:
                            break;
                        case UpdateMode.Normal: Logger.Auditor.Info($"Update mode [{UpdateMode.Normal}], is not tested"); break;
                        case UpdateMode.Forced: Logger.Auditor.Info($"Update mode [{UpdateMode.Forced}], is not tested"); break;
                        default: break;
                    }
                }
            }
        }

        /// <summary>
        /// Throwing here is how a server-reported error reaches CheckUpdate's catch and becomes a
        /// Failed result.
        /// </summary>
        private void CheckResponse(AppUpdateResponseViewModel updateResponse)
        {
            if (null != updateResponse.ErrorMessage)
            {
                throw new System.Exception($"{updateResponse.ErrorMessage.Code}: {updateResponse.ErrorMessage.Description}");
            }
        }

        /// <summary>
        /// Returns true only when the new version is strictly greater and has the same major
        /// number. For example, installed 2.3.1 and new 2.4.0 gives CompareTo 1 with equal majors,
        /// so true. New 3.0.0 gives false because the majors differ. Equal versions give 0, so
        /// false.
        /// </summary>
        private bool CheckUpdateAvailability(LocalAppInfo localInfo, UpdateInfoEventArgs args)
        {
            if (null != localInfo)
            {
                if (UpdateStatus.Completed == localInfo.UpdateStatus)
                {
                    return false; // LatestAppVersion is already installed outside
                }

                // Version treats a missing build number as lower than zero. So installed "1.2" and
                // new "1.2.0" compare as newer, and an update is reported.
                if (!string.IsNullOrEmpty(args.CurrentVersion) && !string.IsNullOrEmpty(localInfo.AppVersion))
                {
                    // A malformed version string makes the Version constructor throw. That is
                    // logged, and the method returns false.
                    try
                    {
                        Version parsedNewVersion = new Version(args.CurrentVersion);
                        Logger.Auditor.Info($"Current version of [{localInfo?.Product}] is {localInfo?.AppVersion}");
                        Version parsedInstalledVersion = new Version(localInfo.AppVersion);
                        if ((parsedNewVersion.CompareTo(parsedInstalledVersion) == 1) &&
                            (parsedNewVersion.Major == parsedInstalledVersion.Major))
                        {
                            Logger.Auditor.Info($"Update is needed. Installed version: {localInfo.AppVersion}, New version: {args.CurrentVersion}");
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        UConfig.LogMessage(ex.Message);
                        Logger.Auditor.Error(ex.Message);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Throws an XmlException for the first of four required fields that is missing, checked in
        /// order: AppCast, version, changelog URL, download URL.
        /// </summary>
        private void CheckResponseArgs(UpdateInfoEventArgs args)
        {
            if (null == args.AppCast)
            {
                throw new XmlException($"AppCast xml is null or empty");
            }
            if (string.IsNullOrEmpty(args.CurrentVersion))
            {
                throw new XmlException($"Version tag is not found");
            }
            if (string.IsNullOrEmpty(args.ChangeLogURL))
            {
                throw new XmlException($"ChangelogURL tag is not found");
            }
            if (string.IsNullOrEmpty(args.DownloadURL))
            {
                throw new XmlException($"url attribute is not found in Enclosure tag");
            }
        }

        /// <summary>
        /// Builds a new request on every call. The app name and company come from UConfig, the
        /// version comes from the local info, and AppCastData is left empty. It never returns null.
        /// </summary>
        private ELLERIA.AUA.Core.Models.AppUpdateRequestViewModel GetTMessangerData(LocalAppInfo localInfo)
        {
            var appInfo = new AppInfoViewModel()
            {
                AppName = UConfig.AppName,
                CompanyName = UConfig.CompanyName,
                AppVersion = localInfo.AppVersion
            };

            var requestData = new ELLERIA.AUA.Core.Models.AppUpdateRequestViewModel(id: 1234)
            {
                UpdateData = new UpdateRequestDataViewModel()
                {
                    AppInfo = appInfo,
                    AppUpdateInfo = new AppUpdateInfoViewModel()
                    {
                        AppCastData = new AppCastDataViewModel()
                    }
                }
            };

            return requestData;
        }
    }
}
