using System.ServiceProcess;

namespace WorkflowRunner.Service
{
    public static class Program
    {
        /// <summary>
        /// Точка входа: запуск службы через диспетчер служб
        /// </summary>
        public static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new WorkflowRunnerService() });
        }
    }
}
