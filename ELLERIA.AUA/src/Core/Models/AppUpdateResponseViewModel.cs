/*
 * Holds an update server's JSON reply, bound field by field through Newtonsoft.Json key
 * attributes, and turns it into UpdateInfoEventArgs. Deserialization fills the properties first.
 * GetUpdateInfoArgs then copies a subset, renaming Uid and AppTitle to ApplicationUid and
 * ApplicationTitle.
 */
using Newtonsoft.Json;

namespace ELLERIA.AUA.Core.Models
{
    /// <summary>
    /// Main application response view model.
    /// </summary>
    public class AppUpdateResponseViewModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("uid")]
        public string Uid { get; set; }

        [JsonProperty("appTitle")]
        public string AppTitle { get; set; }

        [JsonProperty("downloadUrl")]
        public string DownloadURL { get; set; }

        [JsonProperty("changelogUrl")]
        public string ChangelogURL { get; set; }

        [JsonProperty("currentVersion")]
        public string CurrentVersion { get; set; }

        [JsonProperty("mandatoryValue")]
        public bool MandatoryValue { get; set; }

        [JsonProperty("mandatoryMinimumVersion")]
        public string MandatoryMinimumVersion { get; set; }

        /// <summary>
        /// This JSON key starts with a capital letter, unlike the camel-case keys around it.
        /// Serialization writes it exactly so, and the same holds for CheckSumHashAlgorithm.
        /// </summary>
        [JsonProperty("MandatoryUpdateMode")]
        public int MandatoryUpdateMode { get; set; }

        [JsonProperty("installerArgs")]
        public string InstallerArgs { get; set; }

        [JsonProperty("checkSumValue")]
        public string CheckSumValue { get; set; }

        [JsonProperty("CheckSumHashAlgorithm")]
        public string CheckSumHashAlgorithm { get; set; }

        /// <summary>
        /// Convert AppUpdateResponseViewModel to UpdateInfoEventArgs
        /// </summary>
        /// <returns>Converted object.</returns>
        public UpdateInfoEventArgs GetUpdateInfoArgs()
        {
            // Builds a new object on each call from eight properties. ChangelogURL,
            // MandatoryUpdateMode and both checksum values stay only on this model, so code that
            // needs them must read them here.
            return new UpdateInfoEventArgs
            {
                Id = this.Id,
                ApplicationUid = this.Uid,
                ApplicationTitle = this.AppTitle,
                DownloadURL = this.DownloadURL,
                CurrentVersion = this.CurrentVersion,
                MandatoryValue = this.MandatoryValue,
                MandatoryMinimumVersion = this.MandatoryMinimumVersion,
                InstallerArgs = this.InstallerArgs
            };
        }
    }
}
