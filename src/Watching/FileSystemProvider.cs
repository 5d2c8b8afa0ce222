using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WorkflowRunner.Service;
using log4net;

namespace WorkflowRunner.Service.Watching {
    public class FileSystemProvider : IContentProvider
    {
        private static readonly ILog logInstance = LogManager.GetLogger("FileSystemProvider");

        public static ILog Log
        {
            get { return logInstance; }
        }

        public IEnumerable<IContentItem> GetItems
        {
            get { return Items().Select(i => i); }
        }

        public void DeleteItem(IContentItem item)
        {
            File.Delete(((FileContentItem)item).Path);
        }

        private static IEnumerable<FileContentItem> Items()
        {
            var dir = Application.StartupPath + "\\";

            var watchingDirectory = ConfigurationManager.AppSettings["watching_directory"];
            if (string.IsNullOrEmpty(watchingDirectory))
                ThrowConfigError("watching_directory");

            watchingDirectory = dir + watchingDirectory;

            var items = new List<FileContentItem>();

            try
            {
                var files = Directory.GetFiles(watchingDirectory);
                foreach (var file in files)
                {
                    var name = Path.GetFileName(file);
                    var item = new FileContentItem(file, name);
                    items.Add(item);
                }
            }
            catch (UnauthorizedAccessException exception)
            {
                Log.ErrorFormat("Нет прав доступа к директории '{0}', '{1}'", watchingDirectory, exception);
            }
            catch (DirectoryNotFoundException)
            {
                Log.ErrorFormat("Директория '{0}' не найдена", watchingDirectory);
            }
            catch (Exception e)
            {
                Log.ErrorFormat("{0}", e);
            }

            return items;
        }

        private static void ThrowConfigError(string configKey)
        {
            var message = string.Format("Неверное значение ключа конфигурации '{0}' или ключ не задан в секции <appSettings>", configKey);
            throw new ConfigurationErrorsException(message);
        }
    }
}
