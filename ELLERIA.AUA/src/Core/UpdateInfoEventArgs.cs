using System;

namespace ELLERIA.AUA.Core
{
    /// <summary>
    /// What the update server says about the latest version of an application
    /// (see AppUpdateResponseViewModel.GetUpdateInfoArgs).
    /// </summary>
    public class UpdateInfoEventArgs : EventArgs
    {
        public int Id { get; set; }
        public string ApplicationUid { get; set; }
        public string ApplicationTitle { get; set; }
        public string DownloadURL { get; set; }
        public string CurrentVersion { get; set; }
        public bool MandatoryValue { get; set; }
        public string MandatoryMinimumVersion { get; set; }
        public string InstallerArgs { get; set; }
    }
}
