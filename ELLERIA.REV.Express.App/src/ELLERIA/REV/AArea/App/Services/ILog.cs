/*
 * Logging contract with one method per severity, each taking only a message string.
 */
namespace ELLERIA.REV.AArea.App.Services
{
    public interface ILog
    {
        void Error(string msg);

        void Debug(string msg);

        void Info(string msg);

        void Warn(string msg);
    }
}
