namespace ELLERIA.AUA.Core
{
    /// <summary>
    /// Const values are compiled into each assembly that uses them, so a change needs those
    /// assemblies rebuilt.
    /// </summary>
    public class SD
    {
        // This Title will we shown on all the message boxes the automatic updator app returns
        public const string APP_UPDATER_TITLE = "Auto Updater";

        // This message will be pass to Update.exe installer as arg1, Which at the end we could get in BootstrapperApp.cs code
        public const string INSTALL_EXE_USER_ANSWER_YES = "User choose to install now.";

        // This message will be pass to Update.exe installer as arg1, Which at the end we could get in BootstrapperApp.cs code
        public const string INSTALL_EXE_USER_ANSWER_NO = "User choose to not install now.";
    }
}
