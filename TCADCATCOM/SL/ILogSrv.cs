namespace TCADCATCOM.SL
{
    /// <summary>The suite's log service: information, warning, error, fatal and debug entries.</summary>
    public interface ILogSrv
    {
        void INF(string msg);

        void WRN(string msg);

        void ERR(string msg, bool sendClientMsg = false);

        void FAT(string msg);

        void DBG(string msg);
    }
}
