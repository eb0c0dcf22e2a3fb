/*
 * Writes through Logger.Log. Info messages get a prefix with the local time to the second.
 * Exceptions are logged at error level, with that timestamp as the message. Logger's file layout
 * writes only the message, so this prefix is the time that info lines carry.
 */
using System;
using System.IO;

namespace ELLERIA.MT.WpfFramework.Logs
{
    public class LogIO
    {
        /// <summary>
        /// 写入日志信息
        /// </summary>
        /// <param name="msg"></param>
        public static void Write(string msg)
        {
            Logger.Log.Info(GetLogTime() + " " + msg);
        }

        /// <summary>
        /// 写入异常信息
        /// </summary>
        /// <param name="ex"></param>
        public static void Write(Exception ex)
        {
            Logger.Log.Error(GetLogTime(), ex);
        }

        /// <summary>
        /// 日志时间
        /// </summary>
        /// <returns></returns>
        private static string GetLogTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 日志文件名
        /// </summary>
        /// <returns></returns>
        private static string GetLogFileName()
        {
            return Path.Combine("Logs", DateTime.Now.ToString("yyyyMMdd") + ".log");
        }
    }
}
