using System;
using System.Net;
using System.ComponentModel;
using ELLERIA.AUA.Core;
using ELLERIA.AUA.Core.UpdateEvents;
using ELLERIA.AUA.Properties;
using ELLERIA.AUA.PL.ViewModels;
using log4net;

namespace ELLERIA.AUA.Services
{
    /// <summary>
    /// Service class responsible for enabling update
    /// the EzPlanning.exe assembly file of the software
    /// </summary>
    public class DownloadSrv : IDownloadSrv
    {
        private static IDownloadSrv instance = null;
        private static readonly object padlock = new object();

        private MainWindowVM _mainVM = null;

        private Uri _uri = null;

        private string _tempFile = null;

        private DateTime _startedAt;

        private MyWebClient _webClient = null;

        #region SINGLETON implementation
        private DownloadSrv()
        {

        }

        /// <summary>
        /// By calling get for this property will result
        /// in creation of DownloadSrv instance if
        /// there is not one already created
        /// </summary>
        public static IDownloadSrv Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new DownloadSrv();
                        }
                    }
                }

                return instance;
            }
        }
        #endregion

        #region STARTING DOWNLOAD PROCESS
        /// <summary>
        /// Starts the Downloading from the internet an EzPlanning.exe assembly file
        /// </summary>
        /// <param name="mainVM">
        /// The view model that shows the download progress
        /// </param>
        /// <param name="uri">
        /// The URL used from the downloading
        /// </param>
        /// <param name="tempFile">
        /// The path used where the downloaded file is saved
        /// </param>
        public void StartDownload(MainWindowVM mainVM, System.Uri uri, string tempFile)
        {
            _mainVM = mainVM;

            _uri = uri;

            _tempFile = tempFile;

            // The stage is switched before the transfer begins, so the window shows the download
            // state even if the first progress event is slow to arrive.
            _mainVM.UpdaterStage = UpdaterStage.Downloading;

            ILog log = LogSrv.Instance.Log;

            log.InfoFormat("Downloading from {0} started", _uri);

            using (_webClient = new MyWebClient())
            {
                // The start time is taken just before the transfer is launched, because the speed
                // shown in progress reports is measured from this moment.
                _startedAt = DateTime.Now;

                // Both handlers are attached before DownloadFileAsync is called, so no progress or
                // completion event can be raised before anyone is listening.
                _webClient.DownloadProgressChanged += OnDownloadProgressChanged;

                _webClient.DownloadFileCompleted += WebClientOnDownloadFileCompleted;

                _webClient.DownloadFileAsync(_uri, _tempFile);
            }
        }
        #endregion

        /// <summary>
        /// Occurs when the download ends (successfully or not)
        /// and informs subscribed methods for this fact
        /// </summary>
        /// <param name="sender">
        /// Object that raised the event
        /// </param>
        /// <param name="e">
        /// Argument that is passed to subscribed methods
        /// </param>
        private void WebClientOnDownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            DownloadCompletedEventArgs ea;

            // A cancelled download and a failed one are both reported as unsuccessful. On a
            // cancel, e.Error may be null, so the logged message can be missing its detail.
            if ((e.Cancelled == true) || (e.Error != null))
            {
                ILog log = LogSrv.Instance.Log;

                log.ErrorFormat("Error while trying to access the server {0}", e.Error);

                ea = new DownloadCompletedEventArgs(false);
            }
            else
            {
                ea = new DownloadCompletedEventArgs(true);
            }

            OnDownloadCompleted(this, ea);
        }

        /// <summary>
        /// Occurs when a progress is made while downloading
        /// and updates the progress window message
        /// </summary>
        /// <param name="sender">
        /// Object that raised the event
        /// </param>
        /// <param name="e">
        /// Argument that is passed to subscribed methods
        /// </param>
        private void OnDownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Speed is the average over the whole download: total bytes divided by whole elapsed
            // seconds. Fractions of a second are truncated, and the divisor is at least 1 to avoid
            // dividing by zero in the first second. For example, 3145728 bytes after 3.7 seconds
            // gives 3145728 / 3, shown as "1MB/s".
            _mainVM.NetSpeed = $"{BytesToString(e.BytesReceived / Math.Max(1, (int)DateTime.Now.Subtract(_startedAt).TotalSeconds))}/s";

            _mainVM.DataSizeWritten = string.Format("{0} of {1}", BytesToString(e.BytesReceived), BytesToString(e.TotalBytesToReceive));

            _mainVM.DataPercentageWritten = e.ProgressPercentage;

            LogSrv.Instance.Log.InfoFormat("Downloading {0}%", e.ProgressPercentage);
        }

        /// <summary>
        /// Used for conversion from bytes to other bigger files
        /// </summary>
        /// <param name="byteCount">
        /// Number of bytes
        /// </param>
        /// <returns>
        /// A string representation of the number of bytes converted in a bigger file type
        /// </returns>
        private string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };

            // Zero is handled here because the logarithm of 0 is negative infinity, which cannot
            // be used to pick a suffix.
            if (byteCount == 0)
            {
                return "0" + suf[0];
            }

            long bytes = Math.Abs(byteCount);

            // The suffix index is floor(log base 1024 of the byte count). For example, 1536 bytes
            // gives about 1.06, which floors to index 1 ("KB"), and the value becomes 1.5, so the
            // result is "1.5KB".
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));

            double scaled = Math.Round(bytes / Math.Pow(1024, place), 1);

            // The sign is put back after working on the absolute value, so negative counts keep
            // their minus sign. ToString uses the current culture, so the decimal separator may be
            // a comma.
            return (Math.Sign(byteCount) * scaled).ToString() + suf[place];
        }

        /// <summary>
        /// Occurs when a download is completed
        /// </summary>
        public event NotifyDownloadCompleted OnDownloadCompleted = delegate { };
    }
}
