using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using WorkflowRunner.Service.Domain;
using WorkflowRunner.Service.Parsing;
using WorkflowRunner.Service.WorkflowRunService;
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

            WebRequest.DefaultWebProxy = proxy.GenerateProxy();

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
            lock (this)
            {
                Log.InfoFormat("Получение списка XML документов");
                var content = configurationSettings.ContentProvider.GetItems;
                if (!content.Any())
                {
                    Log.InfoFormat("Нет XML документов для обработки");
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
            Log.InfoFormat("Запуск обработки файла '{0}'", item.Name);

            using (Stream stream = item.GetStream())
            {
                try
                {
                    Log.InfoFormat("Загрузка XML документа");
                    var xdoc = XDocument.Load(new StreamReader(stream, Encoding.Default));

                    // Открытие документа
                    var parserUtils = new ParsingUtils(xdoc);
                    var nameSpace = parserUtils.ValidateWithSchemas(Directory.GetFiles(configurationSettings.XsdDir));
                    if (nameSpace == null)
                    {
                        throw new Exception(string.Format("XML документ '{0}' не соответствует ни одной XSD схеме", item.Name));
                    }

                    Log.InfoFormat("Файл '{0}' правильный", item.Name); // Для логов!

                    // Обработка файла
                    HandleWorkflow(parserUtils, nameSpace.TargetNamespace);

                    // Если удачно то передвигаем файл в успешную папку
                    this.MoveFile(item, stream, configurationSettings.SuccessfullyDir, true, null);
                }
                catch (System.Xml.Schema.XmlSchemaValidationException exception)
                {
                    Log.ErrorFormat("Ошибка в XML документе, '{0}'", exception);
                    this.MoveFile(item, stream, configurationSettings.FailedDir, false, exception);
                }
                catch (UnauthorizedAccessException exception)
                {
                    Log.ErrorFormat("Нет прав доступа к директории '{0}', '{1}'",
                                    configurationSettings.XsdDir, exception);
                }
                catch (EndpointNotFoundException exception)
                {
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

            Log.InfoFormat("Завершение обработки файла '{0}'", item.Name);
        }

        private void MoveFile(IContentItem item, Stream stream, string dir, bool success, Exception exception)
        {
            Log.InfoFormat("Перемещаем файл '{0}' в директорию '{1}'", item.Name, dir);

            try
            {
                Log.InfoFormat("Создаем файл '{0}' в директории '{1}'", item.Name, dir);
                var newFilePath = GetPathForMove(item.Name, dir);

                // Копируем содержимое файла в новую директорию.
                stream.Seek(0, SeekOrigin.Begin);
                using (var copy = File.Create(newFilePath))
                {
                    stream.CopyTo(copy);
                }

                // Создаем файл с описанием ошибки (если требуется)
                if (!success)
                {
                    Log.InfoFormat("Создаем файл ошибки '{0}'", item.Name + ".error");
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

                stream.Close();

                // Удаляем исходный файл
                Log.InfoFormat("Удаляем файл '{0}'", item.Name);
                this.configurationSettings.ContentProvider.DeleteItem(item);
            }
            catch (Exception e)
            {
                Log.FatalFormat("Ошибка при перемещении файла '{0}', '{1}'", item.Name, e);
            }
        }

        private void HandleWorkflow(ParsingUtils parserUtils, string nameSpace)
        {
            Log.InfoFormat("Парсинг XML для запуска бизнес-процесса");
            var businessProcess = new BusinessProcess();
            var parser = new WorkflowParser(nameSpace) { Document = parserUtils.GetDocument() };
            parser.ParseTo(businessProcess);

            var client = new WFPWebServiceSoapClient();

            try
            {
                client.Endpoint.Address = new EndpointAddress(configurationSettings.WsWorkflowStarterUrl);

                Log.InfoFormat("Запуск бизнес-процесса с токеном '{0}'", businessProcess.Token);
                try
                {
                    client.Run(businessProcess.Login, businessProcess.Password, businessProcess.Token, businessProcess.WorkflowName, businessProcess.WebData);
                    Log.InfoFormat("Бизнес-процесс '{0}' запущен", businessProcess.WorkflowName);
                }
                catch (Exception exception)
                {
                    Log.InfoFormat("Бизнес-процесс '{0}' не запущен: {1}", businessProcess.WorkflowName, exception.Message);
                    throw;
                }

            }
            finally
            {
                if (client != null)
                {
                    ((IDisposable)client).Dispose();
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
