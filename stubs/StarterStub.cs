/*
 * Stand-in for the workflow starter web service, a server that can't be had here. It listens on
 * a URL and serves the one operation the service calls, Run: it prints the user, token, workflow
 * name and data variables of each request, gives each run a new instance id (1, 2, 3, ...) and
 * answers a RunResponse carrying it. Any other SOAP action gets a SOAP fault. The namespace and
 * the action are read from the service's own contract, WFPWebServiceSoap.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using WorkflowRunner.Service.WorkflowRunService;

namespace WorkflowStarterStub
{
    public sealed class StarterStub
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Contract =
            typeof(WFPWebServiceSoap).GetCustomAttribute<ServiceContractAttribute>().Namespace;
        private static readonly string RunAction =
            typeof(WFPWebServiceSoap).GetMethod("Run").GetCustomAttribute<OperationContractAttribute>().Action;

        private readonly HttpListener listener = new HttpListener();
        private readonly TextWriter output;
        private long lastInstanceId;

        public StarterStub(string url, TextWriter output)
        {
            listener.Prefixes.Add(url);
            this.output = output;
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return; // stopped
                }
                catch (ObjectDisposedException)
                {
                    return; // stopped
                }

                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            XElement reply;
            var action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            try
            {
                if (action != RunAction)
                    throw new InvalidOperationException("Unknown SOAP action '" + action + "'");

                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    request = XDocument.Load(reader);
                reply = Run(request.Root.Element(Soap + "Body").Element(Contract + "Run"));
            }
            catch (Exception exception)
            {
                context.Response.StatusCode = 500;
                reply = new XElement(Soap + "Fault",
                                     new XElement("faultcode", "soap:Client"),
                                     new XElement("faultstring", exception.Message));
            }

            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                                        new XElement(Soap + "Body", reply));
            var bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private XElement Run(XElement run)
        {
            var instanceId = Interlocked.Increment(ref lastInstanceId);
            lock (output)
            {
                output.WriteLine("Run {0}: workflow '{1}', user '{2}', password '{3}', token '{4}'", instanceId,
                                 Field(run, "instanceName"), Field(run, "userName"), Field(run, "password"),
                                 Field(run, "token"));
                WriteData(run.Element(Contract + "data"), "  ");
                output.Flush();
            }

            return new XElement(Contract + "RunResponse", new XElement(Contract + "RunResult", instanceId));
        }

        private void WriteData(XElement data, string indent)
        {
            if (data == null)
                return;

            foreach (var item in data.Elements(Contract + "Items").Elements(Contract + "WebDataItem"))
            {
                var value = item.Element(Contract + "Value");
                output.WriteLine("{0}{1}{2}", indent, Field(item, "Name"), value == null ? "" : " = " + value.Value);
                WriteData(item.Element(Contract + "Data"), indent + "  ");

                var row = 0;
                foreach (var rowData in item.Elements(Contract + "DataArray").Elements(Contract + "WebData"))
                {
                    output.WriteLine("{0}  [{1}]", indent, ++row);
                    WriteData(rowData, indent + "    ");
                }
            }
        }

        private static string Field(XElement parent, string name)
        {
            return (string)parent.Element(Contract + name);
        }
    }
}
