/*
 * Runs the service end to end without the service control manager: OnStart and OnStop are called
 * through reflection, the folders come from ServiceFolders, StarterStub answers at the starter
 * URL, and WaitFor polls the log or the watching folder. The assembly attribute turns off parallel
 * tests because they share those folders, the log repository, the listening port and
 * WebRequest.DefaultWebProxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using log4net;
using log4net.Appender;
using WorkflowRunner.Service.Domain;
using WorkflowRunner.Service.Watching;
using WorkflowStarterStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WorkflowRunner.Service.Tests
{
    public class ServiceTests
    {
        // ws_workflow_starter_url of the tests' App.config
        private const string StarterUrl = "http://127.0.0.1:18095/WFPWebService/";

        [Fact]
        public void ServiceStartsPollsTheEmptyFolderAndStops()
        {
            using (new ServiceFolders())
            {
                var service = Start();
                // The tests' log4net setup must hold exactly one appender, a MemoryAppender, or
                // Single and the cast throw.
                var log = (MemoryAppender)LogManager.GetRepository().GetAppenders().Single();
                // This message shows that the watcher has polled the empty folder at least once
                // before the service is stopped.
                WaitFor(() => log.GetEvents().Any(e => e.RenderedMessage == "Нет XML документов для обработки"));
                Stop(service);

                var messages = log.GetEvents().Select(e => e.RenderedMessage).ToList();
                Assert.Contains("Мониторинг запущен", messages);
                Assert.Contains("Мониторинг остановлен", messages);
            }
        }

        [Fact]
        public void RequestFileBecomesRunAndMovesToSuccessOrFailed()
        {
            using (var folders = new ServiceFolders())
            {
                var starterOutput = new StringWriter();
                var starter = new StarterStub(StarterUrl, starterOutput);
                starter.Start();
                var service = Start();
                try
                {
                    Handle(folders, "strict-request.xml");
                    // The file moves byte for byte.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(ServiceFolders.BaseDirectory, "examples", "strict-request.xml")),
                                 File.ReadAllBytes(Path.Combine(folders.Success, "strict-request.xml")));
                    var run = starterOutput.ToString();
                    // A new StarterStub counts from 0, so the first run gets instance id 1.
                    Assert.StartsWith("Run 1: workflow 'Согласование договора', user 'admin', password 'secret', token '4f6c2a'", run);
                    Assert.Contains("  Sum = 1200.5", run);
                    // Carriage returns are dropped so the check holds whatever the writer's line
                    // end. Rows of Lines print at two spaces plus two, and their items at two plus
                    // four, hence four and six spaces.
                    Assert.Contains("    [2]\n      Qty = 20\n      Product = Ручки", run.Replace("\r", ""));

                    // A name that already stands in the success folder gets the time stamp.
                    Handle(folders, "strict-request.xml");
                    // The second file with the same name must leave the first one in place and
                    // land under a stamped name, with exactly one such file.
                    var stamped = Assert.Single(Directory.GetFiles(folders.Success, "strict-request_*"));
                    Assert.Matches(@"^strict-request_\d{6}_\d{6}\.xml$", Path.GetFileName(stamped));

                    // The starter URL answers nothing.
                    starter.Stop();
                    Handle(folders, "freestyle-request.xml");
                    Assert.True(File.Exists(Path.Combine(folders.Failed, "freestyle-request.xml")));
                    Assert.Contains("EndpointNotFoundException",
                                    File.ReadAllText(Path.Combine(folders.Failed, "freestyle-request.xml.error")));
                }
                finally
                {
                    Stop(service);
                    // Runs again after the Stop in the try block, so both calls reach
                    // HttpListener.Close.
                    starter.Stop();
                }
            }
        }

        [Fact]
        public void SoapCallsGoThroughTheProxyOnlyWhenUseProxyIsOne()
        {
            // Only the constructor runs here; it sets the process-wide default proxy without
            // watching anything.
            new DirectoryWatcher(new ConfigSettings
                {
                    Interval = 1, UseProxy = 1, ProxyAddress = "proxy.local", ProxyPort = 3128,
                    ProxyUser = "user", ProxyPassword = "secret"
                });
            var proxy = Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy);
            Assert.Equal(new Uri("http://proxy.local:3128/"), proxy.Address);
            var credentials = (NetworkCredential)proxy.Credentials;
            Assert.Equal("user", credentials.UserName);
            Assert.Equal("secret", credentials.Password);

            // Any UseProxy other than 1 leaves no default proxy, which also undoes the first part
            // of this test for later tests.
            new DirectoryWatcher(new ConfigSettings { Interval = 1, UseProxy = 2, ProxyAddress = "proxy.local" });
            Assert.Null(WebRequest.DefaultWebProxy);
        }

        private static ServiceBase Start()
        {
            var service = new WorkflowRunnerService();
            Invoke(service, "OnStart", new object[] { new string[0] });
            return service;
        }

        private static void Stop(ServiceBase service)
        {
            Invoke(service, "OnStop", new object[0]);
        }

        private static void Invoke(ServiceBase service, string method, object[] arguments)
        {
            // OnStart and OnStop are protected, so they are found with the NonPublic and Instance
            // flags.
            typeof(WorkflowRunnerService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                                         .Invoke(service, arguments);
        }

        /// <summary>
        /// Drops an example request and waits until the service has moved it out of the watching folder.
        /// </summary>
        private static void Handle(ServiceFolders folders, string example)
        {
            folders.Drop(example);
            WaitFor(() => Directory.GetFiles(folders.Watching).Length == 0);
        }

        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Polls every 100 ms and fails after 30 seconds, which allows about 300 checks.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Thread.Sleep(100);
            }
        }
    }
}
