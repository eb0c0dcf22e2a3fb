namespace ELLERIA.AUA.Core.Models
{
    /// <summary>
    /// Programin mesajlari
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Kurulum basarilidir.
        /// </summary>
        public const string INSTALLATION_SUCCESSED = "Installation completed successfully.";

        /// <summary>
        /// Kurulum tamamlandi hatalar var.
        /// </summary>
        public const string INSTALLATION_ERROR = "Installation completed with errors.";
    }
}
