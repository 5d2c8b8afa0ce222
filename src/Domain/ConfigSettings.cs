/*
 * Holds the service's settings as plain settable properties with no logic of their own: the
 * starter service address, the watched, success and failure directories, the polling interval, the
 * schema folder and schema names, the proxy parameters and a content provider. Nothing here
 * validates or defaults a value, so strings start as null and numbers as zero until something
 * assigns them.
 */
using WorkflowRunner.Service.log4net;
using WorkflowRunner.Service.Parsing;
using log4net;

namespace WorkflowRunner.Service.Domain
{
    /// <summary>
    /// UseProxy is an int, not a bool. When it is handed to ProxySettings.Load as useProxy, only
    /// the value 1 produces a proxy and any other value means a direct connection. ProxyAddress,
    /// ProxyPort, ProxyUser and ProxyPassword line up one to one with the other parameters of Load.
    /// </summary>
    public class ConfigSettings
    {
        /// <summary>
        /// Адрес службы WS-Workflow-Starter
        /// </summary>
        public string WsWorkflowStarterUrl { get; set; }

        /// <summary>
        /// Отслеживаемая директория
        /// </summary>
        public string WatchingDir { get; set; }

        /// <summary>
        /// Папка, перемещающиеся успешно обработанные файлы
        /// </summary>
        public string SuccessfullyDir { get; set; }

        /// <summary>
        /// Папка, куда перемещаются файлы с ошибками
        /// </summary>
        public string FailedDir { get; set; }

        /// <summary>
        /// Интервал мониторинга
        /// </summary>
        public double Interval { get; set; }

        /// <summary>
        /// Папка с XSD схемами
        /// </summary>
        public string XsdDir { get; set; }

        /// <summary>
        /// Имя XSD схемы для загрузки данных в 1С
        /// </summary>
        public string SchemaWorkflow { get; set; }

        /// <summary>
        /// Имя XSD схемы для запуска бизнес-процесса
        /// </summary>
        public string SchemaWorkflowFreestyle { get; set; }

        /// <summary>
        /// Использовать прокси или нет
        /// </summary>
        public int UseProxy { get; set; }

        /// <summary>
        /// Адрес прокси-сервера
        /// </summary>
        public string ProxyAddress { get; set; }

        /// <summary>
        /// Порт прокси-сервера
        /// </summary>
        public int ProxyPort { get; set; }

        /// <summary>
        /// Пользователь прокси-сервера
        /// </summary>
        public string ProxyUser { get; set; }

        /// <summary>
        /// Пароль пользователя прокси-сервера
        /// </summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// Поставщик содержимого
        /// </summary>
        public IContentProvider ContentProvider { get; set; }
    }
}
