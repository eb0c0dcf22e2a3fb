using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TCADCATCOM.SL;

namespace RENTERIX.SL
{
    public class LogSrv : ILogSrv
    {  
        #region MEMBERS
        const string APP_LOG_NAME = "ELLERIA_ELVADEX_LOG";
        const string APP_REP_NAME = "REP_ELLERIA_ELVADEX_LOG";
        
        static object syncRoot = new Object();

        private log4net.ILog _log;

        static volatile LogSrv _instance;
        #endregion

        #region PROPERTIES
        public log4net.ILog Log
        {
            get
            {
                return _log;
            }
        }

        /// <summary>
        /// Returns shared instance of LogService
        /// </summary>
        public static LogSrv App
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                            _instance = new LogSrv(APP_LOG_NAME);
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// The shared instance, under the name the host application reads it by.
        /// </summary>
        public static LogSrv Instance => App;
        #endregion

        #region CONSTRUCTORS
        private LogSrv(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return;

            InitLog(fileName);
        }

        public LogSrv() : this(APP_LOG_NAME)
        {
            
        }
        #endregion

        #region METHODS
        private void InitLog(string fileName)
        {
            if (_log != null)
                return;

            log4net.Config.XmlConfigurator.Configure();

            _log = log4net.LogManager.GetLogger(fileName);

            if (_log == null)
            {
                return;
            }

            log4net.Appender.RollingFileAppender appender;

            appender = _log.Logger.Repository.GetAppenders().FirstOrDefault() as log4net.Appender.RollingFileAppender;

            if (appender != null)
            {
                string strFileName = Path.GetFileName(appender.File);

                strFileName = ReplacePlaceholder(strFileName, "$(REV)", "2019");
                strFileName = ReplacePlaceholder(strFileName, "$(VERS)", "1.0.0");
                strFileName = ReplacePlaceholder(strFileName, "$(USER)", Environment.UserName);

                appender.File = GetLogFileFullName(strFileName);

                appender.ActivateOptions();

                foreach (log4net.Appender.IAppender item in _log.Logger.Repository.GetAppenders())
                {
                    if (item is log4net.Appender.FileAppender)
                    {
                        ((log4net.Appender.FileAppender)item).File = appender.File;
                        ((log4net.Appender.FileAppender)item).ActivateOptions();
                    }
                }
            }
            else
            {
                _log = null;
            }
        }

        private static string GetLogFileName(LOG_NAME logName)
        {
            string fileName;
            
            switch (logName)
            {
                case LOG_NAME.APP_LOG:
                    fileName = APP_LOG_NAME;
                    break;
                case LOG_NAME.DEV_LOG:
                    fileName = APP_REP_NAME;
                    break;
                default:
                    fileName = APP_LOG_NAME;
                    break;
            }

            return fileName;
        }

        private static string ReplacePlaceholder(string fileName, string placeholder, string value)
        {
            return fileName.Replace(placeholder, value);
        }

        private string GetLogFileFullName(string fileName)
        {
            string filePath = AssemblyDirectory;
            if (!string.IsNullOrEmpty(fileName))
            {
                filePath = string.Concat(filePath, @"\logs\", fileName);
            }
            return filePath;
        }

        private static string AssemblyDirectory => string.Concat(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"\");
        #endregion

        #region METHODS
        public void INF(string msg)
        {
            Log.Info(msg);
        }

        public void Info(string msg)
        {
            Log.Info(msg);
        }

        public void WRN(string msg)
        {
            Log.Warn(msg);
        }

        public void ERR(string msg, bool sendClientMsg = false)
        {
            StackTrace trace = new StackTrace(true);
            StackFrame sf = trace.GetFrame(1);
            var errStr = $"ERROR Method {sf.GetMethod().Name} File {Path.GetFileName(sf.GetFileName())} " +
                $"Line {sf.GetFileLineNumber()} Column {sf.GetFileColumnNumber()}| {msg}";

            Log.Error(errStr);

            if (sendClientMsg)
            {
                ShowClientMsg(msg);
            }
        }

        /// <summary>
        /// Apart from ERR and never inlined, so that ERR runs where WPF is missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowClientMsg(string msg)
        {
            System.Windows.MessageBox.Show(msg);
        }

        public void Error(string msg, Exception ex)
        {
            Log.Error(msg, ex);
        }

        public void FAT(string msg)
        {
            Log.Fatal(msg);
        }

        public void DBG(string msg)
        {
            Log.Debug(msg);
#if DEBUG
            Debug.Print(msg);
#endif

        }
        #endregion
    }
}
