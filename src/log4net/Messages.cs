/*
 * Collects the Russian text of every log and event log message as string constants, grouped by
 * stage: configuration, monitoring, workflow launch, loading and validating XML, moving and
 * deleting files, access errors and request parsing. The text is filled in through
 * String.Format-style calls, so the number of placeholders in each constant fixes how many
 * arguments its caller must pass.
 */
namespace WorkflowRunner.Service.log4net
{
    /// <summary>
    /// Сообщения выводящиеся в лог
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// LoggingInitilizer fills {0} with the resolved file path in the first message and with
        /// the key name in the second.
        /// </summary>
        public const string LOG4_NET_CONFIG_NOT_EXISTS = "файл конфигурации log4net не найден '{0}'";
        public const string INVALID_CONFIG_KEY = "Неверное значение ключа конфигурации '{0}' или ключ не задан в секции <appSettings>";

        public const string START_WATCHING = "Мониторинг запущен";
        public const string STOP_WATCHING = "Мониторинг остановлен";

        /// <summary>
        /// Callers fill {0} in each of these three. WORKFLOW_NO_RUNNING also needs a second
        /// argument for {1}, and formatting it with only one argument throws FormatException.
        /// </summary>
        public const string WORKFLOW_RUN = "Запуск бизнес-процесса с токеном '{0}'";
        public const string WORKFLOW_RUNNING = "Бизнес-процесс '{0}' запущен";
        public const string WORKFLOW_NO_RUNNING = "Бизнес-процесс '{0}' не запущен: {1}";

        /// <summary>
        /// Constants without braces can be logged directly or through a format call, and the result
        /// is the same either way.
        /// </summary>
        public const string GET_XML_DOCUMENTS_LIST = "Получение списка XML документов";
        public const string NO_XML_DOCUMENTS_FOR_PROCESSING = "Нет XML документов для обработки";

        public const string LOADING_XML_DOCUMENT = "Загрузка XML документа";
        public const string CHOICE_XSD_SCHEMES = "Выбор XSD схемы для парсинга текущего XML";
        public const string ERROR_IN_XML_DOCUMENT = "Ошибка в XML документе, '{0}'";
        public const string FILE_IS_VALID = "Файл '{0}' правильный";
        public const string XML_DOCUMENT_DOES_NOT_CORRESPOND = "XML документ '{0}' не соответствует ни одной XSD схеме";

        public const string START_HANDLING_FILE = "Запуск обработки файла '{0}'";
        public const string END_HANDLING_FILE = "Завершение обработки файла '{0}'";
        public const string FILE_HANDLED_SUCCESSFULLY = "Файл '{0}' обработан успешно";

        /// <summary>
        /// MOVE_FILE_IN_DIR, CREATE_FILE and FAILED_TO_MOVE_FILE take two arguments. The other
        /// messages in this group take one.
        /// </summary>
        public const string MOVE_FILE_IN_DIR = "Перемещаем файл '{0}' в директорию '{1}'";
        public const string CREATE_FILE = "Создаем файл '{0}' в директории '{1}'";
        public const string CREATE_FILE_ERROR = "Создаем файл ошибки '{0}'";
        public const string DELETE_FILE = "Удаляем файл '{0}'";
        public const string FAILED_TO_MOVE_FILE = "Ошибка при перемещении файла '{0}', '{1}'";
        public const string DELETED_TO_MOVE_FILE = "Ошибка при удалении файла '{0}'";

        /// <summary>
        /// NO_ACCESS_RIGHTS has no placeholder, while the directory variant needs both a path and a
        /// second argument.
        /// </summary>
        public const string NO_ACCESS_RIGHTS = "Нет прав доступа";
        public const string NO_ACCESS_RIGHTS_TO_THE_DIRECTORY = "Нет прав доступа к директории '{0}', '{1}'";
        public const string DIRECTORY_NOT_FOUND = "Директория '{0}' не найдена";

        public const string PARSING_XML_TO_RUN_THE_BP = "Парсинг XML для запуска бизнес-процесса";
        public const string PARSING_XML_TO_IMPORT_DATA_1C = "Парсинг XML для импорта данных 1С";
        public const string GET_PARAMETERS_CONFIGURATION = "Определение параметров из файла конфигурации";
        public const string GET_CONTEXT_VARIABLE_LIST = "Определение списка контекстных переменных";
        public const string GET_PARAMETERS_FOR_RUN_BP = "Определение параметров для запуска бизнес-процесса";
        /// <summary>
        /// WorkflowParser.ParseTo throws the login, token and workflow-name texts as exception
        /// messages when those fields are empty. The password text is not used there.
        /// </summary>
        public const string NOT_SPECIFIED_LOGIN = "Не задан логин";
        public const string NOT_SPECIFIED_PASS = "Не задан пароль";
        public const string NOT_SPECIFIED_WORKFLOW_NAME = "Не задано название бизнес-процесса";
        public const string NOT_SPECIFIED_TOKEN = "Не задан токен";
    }
}
