/*
 * Copies a LocalAppInfo into a flat object that Json.NET writes with the camelCase keys named in
 * the JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace ELLERIA.AUA.Core.Models
{
    public class AppUpdateRequestViewModel
    {
        /// <summary>
        /// appInfo must not be null. Every value is copied once here, so later reassignment on
        /// appInfo is not reflected. Some names change on the way, e.g. ClientId becomes clientUid,
        /// AppName becomes title and InstalledVersion becomes version.
        /// </summary>
        public AppUpdateRequestViewModel(LocalAppInfo appInfo)
        {
            ClientUid = appInfo.ClientId;
            Email = appInfo.Email;
            ClientCompanyName = appInfo.ClientCompanyName;
            Phone = appInfo.Phone;
            FirstName = appInfo.FirstName;
            LastName = appInfo.LastName;
            CompanyName = appInfo.Company;
            Title = appInfo.AppName;
            Version = appInfo.InstalledVersion;
        }

        [JsonProperty("clientUid")]
        public string ClientUid { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("clientCompanyName")]
        public string ClientCompanyName { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("company")]
        public string CompanyName { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
