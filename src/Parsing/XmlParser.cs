/*
 * Base class whose only role is to give derived parsers the protected nameSpace string.
 */
using WorkflowRunner.Service.Domain;
using log4net;
using log4net.Config;
using WorkflowRunner.Service.WorkflowRunService;

namespace WorkflowRunner.Service.Parsing
{
    public class XmlParser
    {
        protected string nameSpace;

        public XmlParser()
        {
        }
    }
}
