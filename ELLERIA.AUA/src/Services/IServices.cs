using ELLERIA.AUA.Core.Models;
using Newtonsoft.Json;

namespace ELLERIA.AUA.Services
{
    public interface IHashSrv
    {
        bool CompareFileCheckSum(string fileFullName, CheckSum checkSum);
    }

    public interface IJsonSrv
    {
        /// <summary>
        /// Formatting is Json.NET's, and the output is indented unless the caller passes another
        /// value.
        /// </summary>
        string Get<T>(T model, Formatting formatting = Formatting.Indented);
        T Get<T>(string json);
        T Read<T>(string jsonFilePath);
    }

    public interface ILogService
    {
        log4net.ILog Log { get; }
    }
}
