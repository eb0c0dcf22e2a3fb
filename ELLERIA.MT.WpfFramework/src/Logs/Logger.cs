/*
 * Holds the shared log4net logger that LogIO and SerializationHelper write through. InitLogger
 * switches it to a logger with the given name and attaches an appending file appender under a Logs
 * folder next to the assembly. File output appears only once InitLogger has configured log4net
 * with that appender.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace ELLERIA.MT.WpfFramework.Logs
{
    public static class Logger
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static log4net.ILog log = LogManager.GetLogger("Logger");

        /// <summary>
        /// 日志接口
        /// </summary>
        public static ILog Log
        {
            get
            {
                return log;
            }
        }

        /// <summary>
        /// 程序路径
        /// </summary>
        private static string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// 日志文件名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static string GetLogFileName(string fileName)
        {
            string path = Path.Combine("Logs", fileName + ".log");
            path = Path.Combine(AssemblyDirectory, path);
            return path;
        }
        /// <summary>
        /// <para>初始化日志</para>
        /// </summary>
        /// <param name="name"></param>
        public static void InitLogger(string name)
        {
            log = LogManager.GetLogger(name);

            string path = GetLogFileName(name);
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Directory.Exists)
                Directory.CreateDirectory(fileInfo.Directory.FullName);

            // Messages are appended to the log file; for example, name App writes
            // <assembly folder>\Logs\App.log.
            var appender = new FileAppender { File = path, AppendToFile = true, Layout = new PatternLayout("%message%newline") };
            // ActivateOptions must run after File, AppendToFile and Layout are set, because it
            // applies them and opens the file. BasicConfigurator then attaches the appender to the
            // root, so the named logger reaches it through the hierarchy.
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);
        }
    }
}
