using System;
using System.IO;
using System.Windows.Forms;

namespace WorkflowRunner.Service.Tests
{
    /// <summary>
    /// The folders of the tests' App.config, made under Application.StartupPath as the service
    /// resolves them, with the shipped schemas; removed again on Dispose.
    /// </summary>
    public sealed class ServiceFolders : IDisposable
    {
        public static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        public readonly string Root = Path.Combine(Application.StartupPath, "WorkflowRunner.Service.Tests");

        public ServiceFolders()
        {
            foreach (var folder in new[] { Watching, Success, Failed, Xsd })
                Directory.CreateDirectory(folder);
            foreach (var schema in Directory.GetFiles(Path.Combine(BaseDirectory, "Xsd")))
                File.Copy(schema, Path.Combine(Xsd, Path.GetFileName(schema)), true);
        }

        public string Watching { get { return Path.Combine(Root, "watching"); } }
        public string Success { get { return Path.Combine(Root, "success"); } }
        public string Failed { get { return Path.Combine(Root, "failed"); } }
        public string Xsd { get { return Path.Combine(Root, "Xsd"); } }

        /// <summary>
        /// Puts an example request into the watching folder whole, in one move.
        /// </summary>
        public void Drop(string example)
        {
            var written = Path.Combine(Root, example);
            File.Copy(Path.Combine(BaseDirectory, "examples", example), written);
            File.Move(written, Path.Combine(Watching, example));
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
