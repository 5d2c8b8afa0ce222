/*
 * Turns a loaded request XDocument into a BusinessProcess. ParseTo reads the login, password,
 * token and workflow name from the root, then converts the variable-list element into WebData. The
 * constructor must run first, because it stores the namespace and fills _creators, the map from
 * typed element names to converters. When the namespace is exactly workflow-strict, variables are
 * typed elements handled in VariableNames order. Otherwise they are generic item elements, parsed
 * recursively into nested records or block rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using WorkflowRunner.Service.Domain;
using WorkflowRunner.Service.WorkflowRunService;
using WorkflowRunner.Service.log4net;
using log4net;

namespace WorkflowRunner.Service.Parsing
{
    /// <summary>
    /// Класс, организующий парсинг запроса
    /// </summary>
    public sealed class WorkflowParser : XmlParser
    {
        #region Variables types constants

        /// <summary>
        /// Shared logger for all instances, exposed through the static Log property.
        /// </summary>
        private static readonly ILog LogInstance = LogManager.GetLogger("WorkflowParser");
        private const string IntVar = "int-variable";
        private const string TimestampVar = "timestamp-variable";
        private const string StringVar = "string-variable";
        private const string DateVar = "date-variable";
        private const string FloatVar = "float-variable";
        private const string CommentVar = "comment-variable";
        private const string MoneyVar = "money-variable";
        private const string ComboVar = "combo-variable";
        private const string BoolVar = "bool-variable";
        private const string TextVar = "text-variable";
        private const string UrlVar = "url-variable";
        private const string DictionaryVar = "dictionary-variable";
        private const string PersonVar = "user-variable";
        private const string PersonId = "id";
        private const string BlockVar = "block-variable";
        /// <summary>
        /// Maps each strict-mode element name to a builder. The builder reads the element's name
        /// attribute and produces one WebDataItem.
        /// </summary>
        private readonly Dictionary<string, Func<XElement, WebDataItem>> _creators;

        /// <summary>
        /// This order decides where each kind lands in Items in strict mode: all int variables
        /// first, then all string variables, and so on, whatever their order in the file. Every
        /// name listed here needs an entry in _creators, or ParseStrictElements throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly string[] VariableNames = {IntVar,
                                                          StringVar,
                                                          DateVar,
                                                          FloatVar,
                                                          CommentVar,
                                                          MoneyVar,
                                                          ComboVar,
                                                          BoolVar,
                                                          TextVar,
                                                          UrlVar,
                                                          TimestampVar,
                                                          PersonVar,
                                                          BlockVar,
                                                          DictionaryVar};

        #endregion

        /// <summary>
        /// Класс для логгирования
        /// </summary>
        public static ILog Log
        {
            get { return LogInstance; }
        }

        /// <summary>
        /// Найденный в ходе парсинга документ
        /// </summary>
        public XDocument Document { get; set; }


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="nameSpace">Строка описывающая пространство имен</param>
        public WorkflowParser(string nameSpace)
        {
            Log.InfoFormat(Messages.GET_CONTEXT_VARIABLE_LIST);
            this.nameSpace = nameSpace;
            try
            {
                _creators = new Dictionary<string, Func<XElement, WebDataItem>>();
                // The lambdas only register converters. Conversion happens when a creator is
                // invoked during ParseTo, so a malformed value such as abc for an int-variable
                // throws FormatException there, not in this constructor.
                _creators.Add(IntVar, e => GetVariable(e, Convert.ToInt32));
                _creators.Add(StringVar, e => GetVariable(e, Convert.ToString));
                _creators.Add(DateVar, e => GetVariable(e, Convert.ToDateTime));
                // Float and money values parse with ParsingUtils.DoubleProvider, while int, date
                // and bool values use the thread's current culture through Convert.
                _creators.Add(FloatVar, e => GetVariable(e, s => Convert.ToDouble(s, ParsingUtils.DoubleProvider)));
                _creators.Add(CommentVar, e => GetVariable(e, Convert.ToString));
                _creators.Add(MoneyVar, e => GetVariable(e,s => Convert.ToDouble(s, ParsingUtils.DoubleProvider)));
                _creators.Add(ComboVar, e => GetVariable(e, Convert.ToString));
                _creators.Add(BoolVar, e => GetVariable(e, Convert.ToBoolean));
                _creators.Add(TextVar, e => GetVariable(e, Convert.ToString));
                _creators.Add(UrlVar, e => GetVariable(e, Convert.ToString));
                // Timestamps parse as TimeSpan, so 01:30:00 is stored back as the invariant string
                // 01:30:00.
                _creators.Add(TimestampVar, e => GetVariable(e, TimeSpan.Parse));
                // Person, block and dictionary variables have structured content, so they use
                // their own builders instead of GetVariable.
                _creators.Add(PersonVar, GetPersonVariable);
                _creators.Add(BlockVar, GetBlockVariable);
                _creators.Add(DictionaryVar, GetDictionaryVariable);
            }
            catch (FormatException ex)
            {
                Log.ErrorFormat("{0}", ex);
            }
        }

        /// <summary>
        /// Метод парсит документ в параметры бизнес процесса
        /// </summary>
        /// <param name="businessProcess">Бизнес процесс</param>
        public void ParseTo(BusinessProcess businessProcess)
        {
            Log.InfoFormat(Messages.GET_PARAMETERS_FOR_RUN_BP);

            // When either the document or its root is missing, the method returns without an error
            // and leaves businessProcess unchanged.
            if (Document == null)
                return;

            if (Document.Root == null)
                return;

            // The identity converter s=>s keeps the text exactly as read.
            businessProcess.Login = ParsingUtils.GetValueString(Document.Root,
                                                                "login",
                                                                nameSpace, s=>s);

            // The checks run in the order login, token, workflow name, and the first empty one
            // throws a plain Exception. The password is read but never required.
            if (string.IsNullOrEmpty(businessProcess.Login))
                throw new Exception(Messages.NOT_SPECIFIED_LOGIN);

            businessProcess.Password = ParsingUtils.GetValueString(Document.Root,
                                                                   "password",
                                                                   nameSpace,s=>s);

            businessProcess.Token = ParsingUtils.GetValueString(Document.Root,
                                                                "token",
                                                                nameSpace, s=>s);
            if (string.IsNullOrEmpty(businessProcess.Token))
                throw new Exception(Messages.NOT_SPECIFIED_TOKEN);

            businessProcess.WorkflowName = ParsingUtils.GetValueString(Document.Root,
                                                                       "workflow-name",
                                                                       nameSpace,s=>s);
            if (string.IsNullOrEmpty(businessProcess.WorkflowName))
                throw new Exception(Messages.NOT_SPECIFIED_WORKFLOW_NAME);

            // Variables are parsed only after all required fields pass. A missing variable-list
            // leaves WebData null.
            businessProcess.WebData = ParseVariableList(Document.Root);
        }

        /// <summary>
        /// Метод выполняет непосредственный парсинг контекстных переменных бизнес процесса. 
        /// Создает список параметров бизнес процесса
        /// </summary>
        /// <param name="element">XmlElement, в котором лежат контекстные переменные</param>
        private WebData ParseVariableList(XContainer element)
        {
            if (element == null)
                return null;

            // variable-list is looked up in the same namespace as the root fields. If it is
            // absent, vars is null and both branches below return null.
            var vars = element.Element(XName.Get("variable-list", nameSpace));

            // The namespace value alone picks the format: exactly workflow-strict means typed
            // elements, and any other value means generic items.
            return nameSpace == "workflow-strict"
                       ? ParseStrictElements(vars)
                       : ParseCustomElements(vars);
        }

        /// <summary>
        /// Generic format. Each item child is either a leaf whose text becomes a string value, a
        /// block whose rows are item records, or a named record parsed recursively into nested
        /// WebData.
        /// </summary>
        private WebData ParseCustomElements(XElement element)
        {
            if (element == null)
                return null;

            // The array is sized by all child elements, but only item children are written. For
            // example, 3 items plus 1 other child give 4 slots, and Items[3] stays null.
            var webData = new WebData {Items = new WebDataItem[element.Elements().Count()]};
            var index = 0;

            var items = element.Elements(XName.Get("item", nameSpace)).ToArray();

            foreach (var item in items)
            {
                // An item with no child elements is a leaf, and its text is stored verbatim
                // through Convert.ToString.
                if (!item.Elements().Any())
                {
                    webData.Items[index++] = GetVariable(item, Convert.ToString);
                    continue;
                }


                // IsBlock inspects the item's first item child to choose between a list of rows
                // and a single nested record.
                if (IsBlock(item))
                    webData.Items[index++] = new WebDataItem
                        {
                            Name = ParsingUtils.GetAttrValue(item, "name", ""),
                            DataArray = GetCustomBlockItems(item)
                        };
                else
                    webData.Items[index++] = new WebDataItem
                        {
                            Name = ParsingUtils.GetAttrValue(item, "name", ""),
                            Data = ParseCustomElements(item)
                        };
            }

            return webData;
        }

        private bool IsBlock(XElement item)
        {
            // The parent is a block when its first item child's name, read with an empty default,
            // comes back empty. For example, in rows > item > item name=a, the outer item is a
            // block with one row that holds a.
            return ParsingUtils.GetAttrValue(item.Element(XName.Get("item", nameSpace)), "name", "") ==string.Empty;
        }

        private WebData[] GetCustomBlockItems(XElement block)
        {
            // Each item child of the block becomes one row, parsed by ParseCustomElements. A row
            // without children yields WebData with no Items.
            var elements = new WebData[block.Elements().Count()];
            var blockItems = block.Elements(XName.Get("item", nameSpace)).ToArray();
            var index = 0;

            foreach (var item in blockItems)
                elements[index++] = ParseCustomElements(item);

            return elements;
        }

        private WebData ParseStrictElements(XElement element)
        {
            if (element == null)
                return null;

            // Items end up grouped by type, and the ref index runs across all kinds. For example,
            // 2 int-variable and 1 string-variable elements give Items of int, int, string.
            // Elements whose names are not in VariableNames leave null slots at the end.
            var webData = new WebData {Items = new WebDataItem[element.Elements().Count()]};
            var index = 0;

            foreach (var name in VariableNames)
            {
                var variablesEls = element.Elements(XName.Get(name, nameSpace));
                var creator = _creators[name];

                AddVariables(variablesEls, webData, ref index, creator);
            }

            return webData;
        }


        private static void AddVariables(IEnumerable<XElement> variablesEls, WebData webData, ref int index,
                                         Func<XElement, WebDataItem> creator)
        {
            // index is passed by ref so each call continues where the previous kind stopped.
            // Creators that return null are skipped and use no slot.
            foreach (var variable in variablesEls.Select(creator).Where(variable => variable != null))
                webData.Items[index++] = variable;
        }

        private WebDataItem GetBlockVariable(XElement element)
        {
            // The block's rows go into DataArray, not Data, which separates a list from a single
            // record.
            return new WebDataItem
            {
                Name = ParsingUtils.GetAttrValue(element, "name", ""),
                DataArray = GetBlockVariableItems(element)
            };
        }

        private WebData[] GetBlockVariableItems(XElement element)
        {
            var blockItems = element.Elements(XName.Get("item", nameSpace)).ToArray();
            var items = new WebData[blockItems.Length];

            // A block with no item children returns null, not an empty array.
            if (!blockItems.Any())
                return null;

            // Row i is the i-th item parsed in strict mode; other children of the block are skipped.
            for (var i = 0; i < items.Length; i++)
                items[i] = ParseStrictElements(blockItems[i]);

            return items;
        }

        private WebDataItem GetPersonVariable(XElement element)
        {
            // The id child is read as a long. For example, id 42 becomes Data with one item named
            // Id whose value is 42, written in invariant culture.
            var value = ParsingUtils.GetValueLong(element, PersonId, nameSpace, Convert.ToInt64);

            return new WebDataItem
            {
                Name = ParsingUtils.GetAttrValue(element, "name", ""),
                Data = new WebData
                {
                    Items = new[] { new WebDataItem { Name = "Id", Value = value.ToString(CultureInfo.InvariantCulture) } }
                }
            };
        }

        private WebDataItem GetVariable<T>(XElement element, Func<string, T> convertor)
        {
            return new WebDataItem
            {
                Name = ParsingUtils.GetAttrValue(element, "name", string.Empty),
                Value = TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(convertor.Invoke(element.Value))
            };
        }

        private WebDataItem GetDictionaryVariable(XElement element)
        {
            // Same shape as a person variable, but the element text becomes the Id value
            // unchanged, with no numeric conversion.
            return new WebDataItem
            {
                Name = ParsingUtils.GetAttrValue(element, "name", ""),
                Data = new WebData
                {
                    Items = new[] { new WebDataItem { Name = "Id", Value = element.Value } }
                }
            };
        }
    }
}
