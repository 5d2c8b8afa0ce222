/*
 * Writes a message to the Windows Application event log under the source WorkflowRunner.Service,
 * registering that source on the first call that finds it missing.
 */
using System.Diagnostics;

namespace WorkflowRunner.Service.log4net
{
    public static class Utils
    {
        /// <summary>
        /// Запись в лог событие
        /// </summary>
        /// <param name="message">Сообщение записываемое в лог</param>
        /// <param name="type">Тип сообщения Error, Warning, Information и т.д</param>
        public static void LogEvent(string message, EventLogEntryType type)

        {
            // Registering a new event source needs administrative rights, so the first call may
            // fail under a restricted account.
            if (!EventLog.SourceExists("WorkflowRunner.Service"))
            {
                EventLog.CreateEventSource("WorkflowRunner.Service", @"Application");
            }
            using (var myLog = new EventLog { Source = "WorkflowRunner.Service" })
            {
                myLog.WriteEntry(message, type);
            }
        }
    }
}
