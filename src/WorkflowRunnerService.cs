/*
 * The Windows service: OnStart sets up log4net, reads the settings from appSettings and starts
 * watching the folder of requests; OnStop stops the watching.
 */
using System;
using System.Configuration;
using System.ServiceProcess;
using System.Windows.Forms;
using WorkflowRunner.Service.Domain;
using WorkflowRunner.Service.log4net;
using WorkflowRunner.Service.Watching;
using log4net;

namespace WorkflowRunner.Service
{
    public class WorkflowRunnerService : ServiceBase
    {
        #region Поля

        // Поле для записи в журнал
        private static readonly ILog logInstance = LogManager.GetLogger("WorkflowRunnerService");
        // Наблюдатель за директорией с XML документами
        private DirectoryWatcher directoryWatcher;

        #endregion

        #region Свойства

        public static ILog Log
        {
            get { return logInstance; }
        }

        #endregion

        #region Конструктор

        public WorkflowRunnerService()
        {
            ServiceName = "WorkflowRunner.Service";
        }

        #endregion

        #region Методы

        protected override void OnStart(string[] args)
        {
            // Logging is set up before the first Log call, so every message this service writes
            // goes to the configured log.
            LoggingInitilizer.Initilize();

            Log.InfoFormat(Messages.GET_PARAMETERS_CONFIGURATION);
            var settings = ReadSettings();
            // The content provider does not come from appSettings, so it is set on the settings
            // after they are read and before the watcher receives them.
            settings.ContentProvider = new FileSystemProvider();

            // Building the watcher already sets the process-wide WebRequest.DefaultWebProxy from
            // UseProxy, as ServiceTests checks, before any watching starts.
            directoryWatcher = new DirectoryWatcher(settings);
            directoryWatcher.StartWatching();
            Log.InfoFormat(Messages.START_WATCHING);
        }

        protected override void OnStop()
        {
            // Needs OnStart to have run first: directoryWatcher is only set there and is null
            // before that.
            directoryWatcher.StopWatching();
            Log.InfoFormat(Messages.STOP_WATCHING);
        }

        /// <summary>
        /// Чтение параметров из секции appSettings; папки задаются относительно папки службы
        /// </summary>
        private static ConfigSettings ReadSettings()
        {
            var appSettings = ConfigurationManager.AppSettings;
            // StartupPath is the folder of the service executable, and each folder setting is
            // appended after a backslash, so it must be a relative path; for example,
            // watching_directory 'in' gives the 'in' subfolder there.
            var dir = Application.StartupPath + "\\";

            // A missing key gives null: a folder setting then falls back to the service folder
            // itself, and Convert turns null into 0, so an absent use_proxy or interval reads as
            // 0. interval is parsed with the machine's culture, not with
            // ParsingUtils.DoubleProvider.
            return new ConfigSettings
                {
                    WsWorkflowStarterUrl = appSettings["ws_workflow_starter_url"],
                    WatchingDir = dir + appSettings["watching_directory"],
                    SuccessfullyDir = dir + appSettings["successfully_directory"],
                    FailedDir = dir + appSettings["failed_directory"],
                    Interval = Convert.ToDouble(appSettings["interval"]),
                    XsdDir = dir + appSettings["xsd_directory"],
                    SchemaWorkflow = appSettings["schema_workflow"],
                    SchemaWorkflowFreestyle = appSettings["schema_workflow_freestyle"],
                    UseProxy = Convert.ToInt32(appSettings["use_proxy"]),
                    ProxyAddress = appSettings["proxy_address"],
                    ProxyPort = Convert.ToInt32(appSettings["proxy_port"]),
                    ProxyUser = appSettings["proxy_user"],
                    ProxyPassword = appSettings["proxy_password"]
                };
        }

        #endregion
    }
}
