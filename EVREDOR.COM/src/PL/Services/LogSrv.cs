/*
 * Sets up log4net in code the first time Instance is read and hands out the logger named Log. The
 * constructor attaches a size-rolling file appender and an inactive memory appender to the root.
 * It then opens the root to every level and marks the repository configured. The Log logger
 * inherits these root appenders.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Layout;
using log4net.Appender;
using log4net.Core;

namespace EVREDOR.COM.PL.Services
{
    public class LogSrv
    {

        private static volatile LogSrv instance;
        private static object syncRoot = new Object();

        private ILog log = LogManager.GetLogger("Log");
        public ILog Log
        {
            get { return log; }
        }

        /// <summary>
        /// Creation happens once under the lock, so the root appenders are added only once; a
        /// second LogSrv would write every event twice.
        /// </summary>
        public static LogSrv Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new LogSrv(GetLogFileName());
                    }
                }
                return instance;
            }
        }

        private static string GetLogFileName()
        {
            string logFileName = string.Empty;
            logFileName = string.Format("AppLog");
            return logFileName;
        }

        private LogSrv(string name)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();

            PatternLayout patternLayout = new PatternLayout();
            // Each line holds the date, the level left-aligned in five characters, and the
            // message.
            patternLayout.ConversionPattern = "[%date] [%-5level] - %message%newline";
            patternLayout.ActivateOptions();
            
            RollingFileAppender roller = new RollingFileAppender();
            roller.AppendToFile = true;
            roller.File = this.GetLogFileName(name);
            roller.Layout = patternLayout;
            // The file rolls when it reaches 1GB. With StaticLogFileName true, the current file
            // keeps its name and up to five older files are kept, so about 6GB at most is used.
            roller.MaxSizeRollBackups = 5;
            roller.MaximumFileSize = "1GB";
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.StaticLogFileName = true;
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);
            
            // MemoryAppender keeps every logged event until it is cleared, and nothing here reads
            // or clears it, so its threshold is Off and it keeps none.
            MemoryAppender memory = new MemoryAppender();
            memory.Threshold = Level.Off;
            memory.ActivateOptions();
            hierarchy.Root.AddAppender(memory);
            
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
        }

        private string AssemblyDirectory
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
        /// Creates the Logs folder beside the assembly if it is missing and returns the full path
        /// to name.txt, for example Logs\AppLog.txt for the name from the static overload.
        /// </summary>
        private string GetLogFileName(string fileName)
        {
            string _fileName = string.Empty;
            string folderName = "Logs";
            string fileExtesion = string.Format("{0}.txt", fileName);
            string folderDirectory = Path.Combine(this.AssemblyDirectory, folderName);
            DirectoryInfo directoryInfo = new DirectoryInfo(folderDirectory);
            if (!directoryInfo.Exists)
                directoryInfo.Create();
            _fileName = Path.Combine(folderDirectory, fileExtesion);
            return _fileName;
        }


    }
}
