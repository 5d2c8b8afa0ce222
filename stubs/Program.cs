/*
 * Starts the stand-in for the workflow starter web service (see StarterStub) on the URL given as
 * the first argument, or on the starter URL of the service's App.config, until it is stopped.
 */
using System;
using System.Threading;

namespace WorkflowStarterStub
{
    public static class Program
    {
        private const string DefaultUrl = "http://127.0.0.1:8095/WFPWebService/";

        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : DefaultUrl;
            new StarterStub(url, Console.Out).Start();
            Console.WriteLine("Workflow starter stand-in listening on {0}", url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
