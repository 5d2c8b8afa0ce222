/*
 * Holds a loaded request document, checks it against the XSD schema of its root namespace and
 * reads values from its elements and attributes for the parsers.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace WorkflowRunner.Service.Parsing
{
    /// <summary>
    /// Вспомогательные методы для разбора XML документа
    /// </summary>
    public class ParsingUtils
    {
        private readonly XDocument document;

        public ParsingUtils(XDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Разделитель дробной части - точка, независимо от культуры машины
        /// </summary>
        public static readonly IFormatProvider DoubleProvider = new NumberFormatInfo { NumberDecimalSeparator = "." };

        public XDocument GetDocument()
        {
            return document;
        }

        /// <summary>
        /// Выбирает схему пространства имен корневого элемента и проверяет по ней документ
        /// </summary>
        /// <param name="schemaFiles">Файлы XSD схем</param>
        /// <returns>Схема документа или null, если ни одна схема не подходит</returns>
        /// <exception cref="XmlSchemaValidationException">Документ не соответствует схеме</exception>
        public XmlSchema ValidateWithSchemas(string[] schemaFiles)
        {
            var rootNamespace = document.Root.Name.NamespaceName;
            foreach (var schemaFile in schemaFiles)
            {
                XmlSchema schema;
                using (var reader = XmlReader.Create(schemaFile))
                    schema = XmlSchema.Read(reader, null);

                if (schema.TargetNamespace != rootNamespace)
                    continue;

                var schemas = new XmlSchemaSet();
                schemas.Add(schema);
                document.Validate(schemas, null);
                return schema;
            }

            return null;
        }

        public static string GetValueString(XElement parent, string name, string nameSpace, Func<string, string> convert)
        {
            var element = parent.Element(XName.Get(name, nameSpace));
            return element == null ? null : convert(element.Value);
        }

        public static long GetValueLong(XElement parent, string name, string nameSpace, Func<string, long> convert)
        {
            return convert(GetValueString(parent, name, nameSpace, s => s));
        }

        public static string GetAttrValue(XElement element, string name, string defaultValue)
        {
            var attribute = element == null ? null : element.Attribute(name);
            return attribute == null ? defaultValue : attribute.Value;
        }
    }
}
