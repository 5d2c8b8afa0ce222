/*
 * Exposes a file on disk as a content item: Path locates it, Name labels it, and each GetStream
 * call opens a new read-only stream.
 */
using System.IO;

namespace WorkflowRunner.Service.Watching {
    public class FileContentItem : IContentItem
    {
        public FileContentItem(string path, string name)
        {
            Path = path;
            Name = name;
        }

        public string Path { get; set; }

        #region IContentItem Members

        public string Name { get; set; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }

        #endregion
    }
}
