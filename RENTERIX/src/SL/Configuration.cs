namespace RENTERIX.SL
{
    /// <summary>
    /// The add-in's settings: where the catalog server is (ServerURI ends with "/") and who asks it.
    /// </summary>
    public class Configuration
    {
        public string ServerURI { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }
    }
}
