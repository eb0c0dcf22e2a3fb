namespace RENTERIX.SL
{
    /// <summary> Napló bejegyzések típusa. </summary>
    public enum LOG_NAME
    {
        /// <summary> Alkalmazás napló </summary>
        APP_LOG,

        /// <summary> Fejlesztési és italános hibakezelés napló </summary>
        DEV_LOG
    }
}
