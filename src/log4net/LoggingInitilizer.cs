/*
 * Configures log4net from a file whose path is read from appSettings, then keeps watching that
 * file so changes are reloaded. Any failure is written to the Windows event log before the
 * exception is thrown, because log4net cannot report it yet at that point.
 */
using System;
using System.Configuration;
using System.IO;
using System.Diagnostics;
using log4net.Util;
using log4net.Config;

namespace WorkflowRunner.Service.log4net
{
    /// <summary>
    /// Класс для инициализации подсистемы логгирования log4net
    /// </summary>
    public static class LoggingInitilizer
    {
        /// <summary>
        /// The appSettings key whose value is the path of the log4net configuration file.
        /// </summary>
        public const string LOG4_NET_CONFIG_KEY = "log4net-config";

        /// <summary>
        /// Выполняет инициализацию log4net, научая логгер читать файл конфигурации
        /// и следить за его изменением
        /// </summary>
        public static void Initilize()
        {
            var configPath = ConfigurationManager.AppSettings[LOG4_NET_CONFIG_KEY];
            if(String.IsNullOrEmpty(configPath))
            {
                var message = String.Format(Messages.INVALID_CONFIG_KEY, LOG4_NET_CONFIG_KEY);
                Utils.LogEvent(message, EventLogEntryType.Error);
                throw new ConfigurationErrorsException(message);
            }

            // A rooted value is used as it stands. A relative value such as conf\log.xml is joined
            // to the application base directory.
            var log4NetConfigPath = Path.IsPathRooted(configPath) ? configPath : Path.Combine(SystemInfo.ApplicationBaseDirectory, configPath);
            if (!File.Exists(log4NetConfigPath))
            {
                var message = String.Format(Messages.LOG4_NET_CONFIG_NOT_EXISTS, log4NetConfigPath);
                Utils.LogEvent(message, EventLogEntryType.Error);
                throw new ConfigurationErrorsException(message);
            }

            // ConfigureAndWatch reloads the file on every edit, so logging changes take effect
            // without restarting the service.
            XmlConfigurator.ConfigureAndWatch(new FileInfo(log4NetConfigPath));
        }
    }
}
