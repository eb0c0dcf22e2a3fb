using System.IO;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace ELLERIA.AUA.Services
{
    /// <summary>
    /// Class used for log service
    /// </summary>
    public class LogSrv : ILogService
    {
        #region SINGLETON IMPLEMENTATION
        private static ILogService instance = null;
        private static readonly object padlock = new object();

        private LogSrv()
        {
            // Logging is configured once, the first time Instance is read.
            InitLogSrv();
        }

        /// <summary>
        /// By calling get for this property will result
        /// in creation of LogSrv instance if
        /// there is not one already created
        /// </summary>
        public static ILogService Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new LogSrv();
                        }
                    }
                }

                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Initializes the log instance
        /// </summary>
        private void InitLogSrv()
        {
            // Initializing the log appender
            RollingFileAppender roller = new RollingFileAppender();

            // Each run starts a fresh log and overwrites the file left by the previous run.
            roller.AppendToFile = false;

            // This relative path is resolved against the current working directory.
            roller.File = _fileName;

            roller.Layout = new PatternLayout("%d [%t] %-5p %c [%x] - %m%n");

            // The file rolls over at 1MB and keeps up to five backups, so the logs take roughly
            // 6MB at most.
            roller.MaxSizeRollBackups = 5;

            roller.MaximumFileSize = "1MB";

            roller.RollingStyle = RollingFileAppender.RollingMode.Size;

            roller.StaticLogFileName = true;

            roller.ActivateOptions();

            // The appender is attached to the root logger, so every logger in the process writes
            // to this file.
            log4net.Config.BasicConfigurator.Configure(roller);
        }

        /// <summary>
        /// The log
        /// </summary>
        public log4net.ILog Log
        {
            get
            {
                return LogManager.GetLogger(_logName);
            }
        }

        private readonly string _fileName = @"Logs\EzPlanning.log";

        private readonly string _logName = "ELLERIA.Ezplanning";
    }
}
