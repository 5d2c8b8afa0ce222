/*
 * Polls a content provider on a timer and pushes each XML item through schema validation, a remote
 * workflow start and archiving. The constructor sets the process-wide proxy and hands the private
 * Watch method to a WatchingMechanism timer, which StartWatching and StopWatching only start and
 * stop. On each tick Watch passes every item to HandleFile, which validates it against the schemas
 * in XsdDir and hands it to HandleWorkflow. HandleWorkflow parses the item into a BusinessProcess
 * and calls Run on the web service. MoveFile then copies the original bytes to SuccessfullyDir or
 * FailedDir, adds an .error file on failure, and has the provider delete the source.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using WorkflowRunner.Service.Domain;
using WorkflowRunner.Service.Parsing;
using WorkflowRunner.Service.WorkflowRunService;
using WorkflowRunner.Service.log4net;
using log4net;
using System.Xml.Linq;

namespace WorkflowRunner.Service.Watching {
    public sealed class DirectoryWatcher {

        #region Поля

        // Поле для записи в журнал
        private static readonly ILog logInstance = LogManager.GetLogger("DirectoryWatcher");
        // Объект осуществляющий заданные отслеживания директории
        private readonly WatchingMechanism watchingMechanism;
        // Настройки конфигурации
        private readonly ConfigSettings configurationSettings;

        #endregion

        #region Свойства

        public static ILog Log
        {
            get { return logInstance; }
        }

        #endregion

        #region Конструктор

        public DirectoryWatcher(ConfigSettings configurationSettings)
        {
            this.configurationSettings = configurationSettings;

            // Работа с переменными прокси
            var proxy = new ProxySettings();
            proxy.Load(configurationSettings.UseProxy, configurationSettings.ProxyAddress,
            configurationSettings.ProxyPort, configurationSettings.ProxyUser, configurationSettings.ProxyPassword);

            // The proxy built from the configured settings becomes the default for every web
            // request in the process, not only those made here.
            WebRequest.DefaultWebProxy = proxy.GenerateProxy();

            // The timer counts milliseconds, so a configured Interval of 30 becomes 30000 ms; the
            // private Watch method becomes the callback run on each tick.
            watchingMechanism = new WatchingMechanism(configurationSettings.Interval * 1000d)
            {
                Watch = Watch
            };
        }

        #endregion

        #region Методы

        /// <summary>
        /// Запуск слежения за директорией
        /// </summary>
        public void StartWatching()
        {
            watchingMechanism.Start();
        }

        /// <summary>
        /// Остановка слежения за директорией
        /// </summary>
        public void StopWatching()
        {
            watchingMechanism.Stop();
        }

        /// <summary>
        /// Метод проверки директории
        /// </summary>
        private void Watch()
        {
            // Timer ticks arrive on pool threads and can overlap a pass still in progress; locking
            // on this instance makes passes run one after another, so an item is not handled by
            // two passes at once.
            lock (this)
            {
                Log.InfoFormat(Messages.GET_XML_DOCUMENTS_LIST);
                var content = configurationSettings.ContentProvider.GetItems;
                if (!content.Any())
                {
                    Log.InfoFormat(Messages.NO_XML_DOCUMENTS_FOR_PROCESSING);
                }

                foreach (var item in content)
                {
                    HandleFile(item);
                }
            }
        }

        /// <summary>
        /// Метод для обработки xml файлов
        /// </summary>
        private void HandleFile(IContentItem item)
        {
            Log.InfoFormat(Messages.START_HANDLING_FILE, item.Name);

            using (Stream stream = item.GetStream())
            {
                try
                {
                    Log.InfoFormat(Messages.LOADING_XML_DOCUMENT);
                    // Encoding.Default is the system ANSI code page, though StreamReader still
                    // follows a byte-order mark if one is present. Loading reads the stream to its
                    // end, which is why MoveFile rewinds it.
                    var xdoc = XDocument.Load(new StreamReader(stream, Encoding.Default));

                    // Открытие документа
                    var parserUtils = new ParsingUtils(xdoc);
                    // Every file in XsdDir is offered as a schema. A null result means no schema
                    // matched, and it becomes an exception caught by the generic handler, sending
                    // the item to FailedDir. The matched schema's TargetNamespace later drives
                    // parsing.
                    var schema = parserUtils.ValidateWithSchemas(Directory.GetFiles(configurationSettings.XsdDir));
                    if (schema == null)
                    {
                        throw new Exception(string.Format(Messages.XML_DOCUMENT_DOES_NOT_CORRESPOND, item.Name));
                    }

                    Log.InfoFormat(Messages.FILE_IS_VALID, item.Name); // Для логов!

                    // Обработка файла
                    HandleWorkflow(parserUtils, schema.TargetNamespace);

                    // Если удачно то передвигаем файл в успешную папку
                    this.MoveFile(item, stream, configurationSettings.SuccessfullyDir, true, null);
                }
                catch (System.Xml.Schema.XmlSchemaValidationException exception)
                {
                    Log.ErrorFormat(Messages.ERROR_IN_XML_DOCUMENT, exception);
                    this.MoveFile(item, stream, configurationSettings.FailedDir, false, exception);
                }
                catch (UnauthorizedAccessException exception)
                {
                    // A permission failure is only logged against the schema directory: the item
                    // is neither moved nor deleted, so the next tick picks it up again.
                    Log.ErrorFormat(Messages.NO_ACCESS_RIGHTS_TO_THE_DIRECTORY,
                                    configurationSettings.XsdDir, exception);
                }
                catch (EndpointNotFoundException exception)
                {
                    // Endpoint, timeout and all other failures, including service errors rethrown
                    // by HandleWorkflow, archive the item in FailedDir together with its
                    // exception.
                    Log.ErrorFormat("{0}", exception);
                    this.MoveFile(item, stream, configurationSettings.FailedDir, false, exception);
                }
                catch (TimeoutException exception)
                {
                    // перемещение файлов в FailedDir
                    Log.ErrorFormat("{0}", exception);
                    this.MoveFile(item, stream, configurationSettings.FailedDir, false, exception);
                }
                catch (Exception exception)
                {
                    Log.ErrorFormat("{0}", exception);
                    this.MoveFile(item, stream, configurationSettings.FailedDir, false, exception);
                }
            }

            Log.InfoFormat(Messages.END_HANDLING_FILE, item.Name);
        }

        /// <summary>
        /// exception is read only when success is false; on success it may be null.
        /// </summary>
        private void MoveFile(IContentItem item, Stream stream, string dir, bool success, Exception exception)
        {
            Log.InfoFormat(Messages.MOVE_FILE_IN_DIR, item.Name, dir);

            try
            {
                Log.InfoFormat(Messages.CREATE_FILE, item.Name, dir);
                var newFilePath = GetPathForMove(item.Name, dir);

                // Копируем содержимое файла в новую директорию.
                stream.Seek(0, SeekOrigin.Begin);
                // XDocument.Load left the stream at its end, so it is rewound first. This needs a
                // seekable stream, such as the file stream FileContentItem returns.
                using (var copy = File.Create(newFilePath))
                {
                    stream.CopyTo(copy);
                }

                // Создаем файл с описанием ошибки (если требуется)
                if (!success)
                {
                    Log.InfoFormat(Messages.CREATE_FILE_ERROR, item.Name + ".error");
                    // The error file takes the copy's name plus .error, so order.xml gets
                    // order.xml.error. It holds the message, blank lines, and then the full
                    // exception text with its stack trace.
                    using (StreamWriter sw = File.CreateText(newFilePath + ".error"))
                    {
                        // message
                        sw.Write(exception.Message);
                        sw.Write("\n");
                        sw.Write("\n");
                        sw.Write("\n");
                        // exception
                        sw.Write(exception);
                    }
                }

                // The read handle is closed before deletion so the provider's delete does not run
                // against an open file.
                stream.Close();

                // Удаляем исходный файл
                Log.InfoFormat(Messages.DELETE_FILE, item.Name);
                this.configurationSettings.ContentProvider.DeleteItem(item);
            }
            catch (Exception e)
            {
                // Any failure here is logged and swallowed. If the copy was made but the delete
                // failed, the source stays in place and is processed again on a later tick.
                Log.FatalFormat(Messages.FAILED_TO_MOVE_FILE, item.Name, e);
            }
        }

        /// <summary>
        /// Parses the validated document in the given namespace into a BusinessProcess. It then
        /// sends its login, password, token, workflow name and data to the web service at the
        /// configured URL.
        /// </summary>
        private void HandleWorkflow(ParsingUtils parserUtils, string nameSpace)
        {
            Log.InfoFormat(Messages.PARSING_XML_TO_RUN_THE_BP);
            var businessProcess = new BusinessProcess();
            var parser = new WorkflowParser(nameSpace) { Document = parserUtils.GetDocument() };
            parser.ParseTo(businessProcess);

            using (var client = new WFPWebServiceSoapClient())
            {
                // The configured URL replaces whatever address the client's endpoint configuration
                // supplies.
                client.Endpoint.Address = new EndpointAddress(configurationSettings.WsWorkflowStarterUrl);

                Log.InfoFormat(Messages.WORKFLOW_RUN, businessProcess.Token);
                try
                {
                    client.Run(businessProcess.Login, businessProcess.Password, businessProcess.Token, businessProcess.WorkflowName, businessProcess.WebData);
                    Log.InfoFormat(Messages.WORKFLOW_RUNNING, businessProcess.WorkflowName);
                }
                catch (Exception exception)
                {
                    // The failure is logged and rethrown, so HandleFile archives the item in
                    // FailedDir instead of SuccessfullyDir.
                    Log.InfoFormat(Messages.WORKFLOW_NO_RUNNING, businessProcess.WorkflowName, exception.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Получение пути для копирования файла. Если существует файл с полученным путем, то 
        /// в имя файла добавляется дата и время
        /// </summary>
        /// <param name="fileName">Имя файла для копирования</param>
        /// <param name="destDir">Путь где будет размещен файл</param>
        /// <returns>Путь к файу</returns>
        private static string GetPathForMove(string fileName, string destDir)
        {
            // When the plain name is taken, an yyMMdd_HHmmss timestamp goes before the extension,
            // so report.xml becomes report_<timestamp>.xml; the timestamp changes only once per
            // second.
            var newFilePath = destDir + "\\" + fileName;
            if (File.Exists(newFilePath))
            {
                newFilePath = destDir + "\\" + Path.GetFileNameWithoutExtension(newFilePath) +
                              "_" + DateTime.Now.ToString("yyMMdd_HHmmss") + Path.GetExtension(newFilePath);
            }
            return newFilePath;
        }

        #endregion
    }
}
