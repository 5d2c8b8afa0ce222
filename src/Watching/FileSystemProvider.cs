/*
 * Lists the files of the configured watching directory as FileContentItem objects and deletes them
 * by path. The directory comes from the watching_directory app setting and is resolved under the
 * application's startup folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using WorkflowRunner.Service;
using WorkflowRunner.Service.log4net;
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
            get { return Items(); }
        }

        public void DeleteItem(IContentItem item)
        {
            // Items must be FileContentItem, as this provider produces; any other IContentItem
            // makes the cast throw.
            File.Delete(((FileContentItem)item).Path);
        }

        private static IEnumerable<FileContentItem> Items()
        {
            var dir = Application.StartupPath + "\\";

            var watchingDirectory = ConfigurationManager.AppSettings["watching_directory"];
            // A missing or empty key throws ConfigurationErrorsException out of GetItems, because
            // it is raised before the try block.
            if (string.IsNullOrEmpty(watchingDirectory))
                ThrowConfigError("watching_directory");

            // The setting is appended to the startup folder, so Inbox becomes <startup
            // folder>\Inbox.
            watchingDirectory = dir + watchingDirectory;

            var items = new List<FileContentItem>();

            // Listing failures are logged and an empty list is returned, so a polling pass simply
            // finds nothing to process.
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
                Log.ErrorFormat(Messages.NO_ACCESS_RIGHTS_TO_THE_DIRECTORY, watchingDirectory, exception);
            }
            catch (DirectoryNotFoundException)
            {
                Log.ErrorFormat(Messages.DIRECTORY_NOT_FOUND, watchingDirectory);
            }
            catch (Exception e)
            {
                Log.ErrorFormat("{0}", e);
            }

            return items;
        }

        private static void ThrowConfigError(string configKey)
        {
            var message = string.Format(Messages.INVALID_CONFIG_KEY, configKey);
            throw new ConfigurationErrorsException(message);
        }
    }
}
