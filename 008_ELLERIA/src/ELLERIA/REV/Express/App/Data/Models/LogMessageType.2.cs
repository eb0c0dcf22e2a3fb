namespace ELLERIA.REV.Express.App.Data.Models
{
    /// <summary>
    /// INFORMATION is first, so it is the default level for an uninitialised value.
    /// </summary>
    public enum LogMessageType
    {
        INFORMATION,
        WARNING,
        ERROR
    }
}
