namespace ELLERIA.REV.Express.App.Data.Models
{
    /// <summary>
    /// INFORMATION is first, so it is the default level for an uninitialised value.
    /// Values rise with severity, so numeric comparison can filter by level.
    /// </summary>
    public enum LogMessageType
    {
        INFORMATION = 0,
        WARNING = 1,
        ERROR = 2
    }
}
