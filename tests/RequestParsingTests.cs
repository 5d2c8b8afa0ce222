/*
 * Checks that the example requests pass the XSD schemas copied to the build output and turn into
 * the login fields and the WebData tree that a Run call sends. Parse picks a schema by the root
 * namespace, gives its target namespace to WorkflowParser and fills a new BusinessProcess. The
 * tests compare that tree and check that a schema break, an unknown namespace or a missing
 * required field stops the request.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using WorkflowRunner.Service.Domain;
using WorkflowRunner.Service.log4net;
using WorkflowRunner.Service.Parsing;
using WorkflowRunner.Service.WorkflowRunService;
using Xunit;

namespace WorkflowRunner.Service.Tests
{
    /// <summary>
    /// A request validated with the shipped schemas and parsed, as DirectoryWatcher does it.
    /// </summary>
    public class RequestParsingTests
    {
        /// <summary>
        /// Read once for all tests: every file in the output's Xsd folder is offered, and the one
        /// whose target namespace matches the root is used.
        /// </summary>
        private static readonly string[] Schemas =
            Directory.GetFiles(Path.Combine(ServiceFolders.BaseDirectory, "Xsd"));

        [Fact]
        public void StrictRequestGivesTypedVariablesGroupedByKind()
        {
            var process = Parse(Example("strict-request.xml"));

            Assert.Equal(new[] { "admin", "secret", "4f6c2a", "Согласование договора" },
                         new[] { process.Login, process.Password, process.Token, process.WorkflowName });
            var items = process.WebData.Items;
            Assert.Equal(new[] { "Count", "Priority", "Subject", "Due", "Rate", "Note", "Sum", "Kind", "Urgent",
                                 "Terms", "Link", "Duration", "Author", "Lines", "Contractor" },
                         items.Select(i => i.Name));
            // The first nine items carry plain text values, with the decimals written with a
            // point; Terms and Link at indexes 9 and 10 are not checked here.
            Assert.Equal(new[] { "3", "2", "Поставка", "2026-12-31", "1.5", "Срочно", "1200.5", "Закупка", "True" },
                         items.Take(9).Select(i => i.Value));
            Assert.Equal("01:30:00", items[11].Value);
            Assert.Equal("42", Single(items[12].Data).Value);
            Assert.Equal("7", Single(items[14].Data).Value);
            Assert.Equal(new[] { "Qty=20", "Product=Ручки" },
                         items[13].DataArray[1].Items.Select(i => i.Name + "=" + i.Value));
        }

        [Fact]
        public void GenericRequestGivesTextRecordsAndBlocks()
        {
            var items = Parse(Example("freestyle-request.xml")).WebData.Items;

            Assert.Equal("Ремонт", items[0].Value);
            Assert.Equal(new[] { "Name=ООО Ромашка", "Inn=7701000000" },
                         items[1].Data.Items.Select(i => i.Name + "=" + i.Value));
            Assert.Equal(2, items[2].DataArray.Length);
            Assert.Equal(new[] { "Product=Розетка", "Qty=2" },
                         items[2].DataArray[1].Items.Select(i => i.Name + "=" + i.Value));
        }

        [Fact]
        public void RequestThatBreaksItsSchemaOrHasNoneIsRejected()
        {
            var broken = Example("strict-request.xml");
            // Writing 'three' into the first int-variable breaks its schema type, so Validate
            // throws instead of returning a schema.
            broken.Descendants().First(e => e.Name.LocalName == "int-variable").Value = "three";
            Assert.Throws<XmlSchemaValidationException>(() => new ParsingUtils(broken).ValidateWithSchemas(Schemas));

            var unknown = XDocument.Parse("<workflow xmlns='workflow-unknown'><login>admin</login></workflow>");
            // No schema has this target namespace, so null comes back and nothing is validated.
            Assert.Null(new ParsingUtils(unknown).ValidateWithSchemas(Schemas));
        }

        [Theory]
        [InlineData("login", Messages.NOT_SPECIFIED_LOGIN)]
        [InlineData("token", Messages.NOT_SPECIFIED_TOKEN)]
        [InlineData("workflow-name", Messages.NOT_SPECIFIED_WORKFLOW_NAME)]
        public void RequestWithoutRequiredFieldIsRejected(string field, string message)
        {
            var document = Example("freestyle-request.xml");
            document.Root.Elements().Single(e => e.Name.LocalName == field).Remove();

            // Assert.Throws matches the exact type Exception, so a subclass thrown for a missing
            // field would fail the test.
            Assert.Equal(message, Assert.Throws<Exception>(() => Parse(document)).Message);
        }

        private static XDocument Example(string name)
        {
            return XDocument.Load(Path.Combine(ServiceFolders.BaseDirectory, "examples", name));
        }

        private static BusinessProcess Parse(XDocument document)
        {
            var utils = new ParsingUtils(document);
            // If no schema matched, reading TargetNamespace throws NullReferenceException here, so
            // Parse only suits documents with a known namespace.
            var parser = new WorkflowParser(utils.ValidateWithSchemas(Schemas).TargetNamespace)
                { Document = utils.GetDocument() };
            var process = new BusinessProcess();
            parser.ParseTo(process);
            return process;
        }

        private static WebDataItem Single(WebData data)
        {
            // Fails unless the record holds exactly one item.
            return Assert.Single(data.Items);
        }
    }
}
