/*
 * The message and data types of the workflow starter web service that WFPWebServiceSoap and
 * WFPWebServiceSoapClient use, in the shape of a generated service reference: an unwrapped
 * message contract per request and response whose body is a data contract, with the fields the
 * client sets and reads.
 */
namespace WorkflowRunner.Service.WorkflowRunService
{
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// The namespace of the service contract, shared by its messages and data.
    /// </summary>
    internal static class ContractNamespace
    {
        /// <summary>
        /// Each data contract and body member below is qualified by this namespace, so changing it
        /// renames every element of every request and response on the wire, and a peer still using
        /// the old one would match none of them.
        /// </summary>
        public const string Value = "http://www.elma-bpm.ru/WFPWebService/";
    }

    /// <summary>
    /// A tree of named values: each item carries a text Value, a nested record in Data or a table
    /// of rows in DataArray. In RequestParsingTests the item Lines holds rows of Qty and Product,
    /// and Author and Contractor each hold a one-item Data.
    /// </summary>
    [DataContract(Namespace = ContractNamespace.Value)]
    public class WebData
    {
        /// <summary>
        /// The array is written as an Items element holding one WebDataItem element per entry, the
        /// path StarterStub walks. A null array is left out because EmitDefaultValue is false, and
        /// an absent Items element reads back as null, not as an empty array.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public WebDataItem[] Items;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class WebDataItem
    {
        /// <summary>
        /// Without an explicit Name each member's element takes the field name as written, so
        /// renaming a field here changes the XML the other side must match.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string Name;

        /// <summary>
        /// Order fixes the element sequence Name, Value, Data, DataArray; the serializer writes
        /// them in that sequence and, when reading, leaves an element that arrives out of it
        /// unread.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string Value;

        /// <summary>
        /// Data and DataArray point back to WebData, so records and tables nest to any depth;
        /// StarterStub prints each level two spaces deeper, with rows numbered from 1.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public WebData Data;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public WebData[] DataArray;
    }

    /// <summary>
    /// With no data members, a received TaskInfo element becomes an empty object and none of its
    /// child elements are read, so an array of these gives only how many tasks came back.
    /// </summary>
    [DataContract(Namespace = ContractNamespace.Value)]
    public class TaskInfo
    {
    }

    /// <summary>
    /// Also memberless: a send result only shows whether the element was present, and it is null
    /// when the element is absent.
    /// </summary>
    [DataContract(Namespace = ContractNamespace.Value)]
    public class WorkflowMessageSendResult
    {
    }

    /// <summary>
    /// Unwrapped, so the SOAP Body holds the body member's element directly: a Run element whose
    /// children are the fields of RunRequestBody, which is the element StarterStub reads from Body.
    /// Each request and response class below has the same shape.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RunRequest
    {
        [MessageBodyMember(Name = "Run", Namespace = ContractNamespace.Value, Order = 0)]
        public RunRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class RunRequestBody
    {
        /// <summary>
        /// A null string is left out rather than sent empty: with token null the Run element has no
        /// token child, and StarterStub prints token ''.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string token;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string instanceName;

        /// <summary>
        /// A null data sends no data element at all; StarterStub then prints no variable lines for
        /// that run.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public WebData data;
    }

    [MessageContract(IsWrapped = false)]
    public class RunResponse
    {
        [MessageBodyMember(Name = "RunResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public RunResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class RunResponseBody
    {
        /// <summary>
        /// RunResult is written even when it is 0, since EmitDefaultValue stays at true; a response
        /// without it still reads as 0, so 0 cannot be told apart from a missing id. StarterStub
        /// hands out ids from 1.
        /// </summary>
        [DataMember(Order = 0)]
        public long RunResult;
    }

    [MessageContract(IsWrapped = false)]
    public class GetStatusRequest
    {
        [MessageBodyMember(Name = "GetStatus", Namespace = ContractNamespace.Value, Order = 0)]
        public GetStatusRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class GetStatusRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        /// <summary>
        /// Ids and taskId are longs with the default emit, so they are always sent, 0 included,
        /// while the string members before them may be dropped.
        /// </summary>
        [DataMember(Order = 2)]
        public long instanceId;
    }

    [MessageContract(IsWrapped = false)]
    public class GetStatusResponse
    {
        [MessageBodyMember(Name = "GetStatusResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public GetStatusResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class GetStatusResponseBody
    {
        [DataMember(Order = 0)]
        public int GetStatusResult;
    }

    [MessageContract(IsWrapped = false)]
    public class LoadContextRequest
    {
        [MessageBodyMember(Name = "LoadContext", Namespace = ContractNamespace.Value, Order = 0)]
        public LoadContextRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class LoadContextRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        [DataMember(Order = 2)]
        public long instanceId;
    }

    [MessageContract(IsWrapped = false)]
    public class LoadContextResponse
    {
        [MessageBodyMember(Name = "LoadContextResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public LoadContextResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class LoadContextResponseBody
    {
        /// <summary>
        /// This is the same WebData tree as the data sent by Run, ExecuteTask, SaveContext and the
        /// send operations, so a loaded context has the shape that a saved one is given in.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public WebData LoadContextResult;
    }

    [MessageContract(IsWrapped = false)]
    public class GetActiveTasksRequest
    {
        [MessageBodyMember(Name = "GetActiveTasks", Namespace = ContractNamespace.Value, Order = 0)]
        public GetActiveTasksRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class GetActiveTasksRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        [DataMember(Order = 2)]
        public long instanceId;
    }

    [MessageContract(IsWrapped = false)]
    public class GetActiveTasksResponse
    {
        [MessageBodyMember(Name = "GetActiveTasksResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public GetActiveTasksResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class GetActiveTasksResponseBody
    {
        /// <summary>
        /// When the service sends no array this field is null, not an empty array.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public TaskInfo[] GetActiveTasksResult;
    }

    [MessageContract(IsWrapped = false)]
    public class ExecuteTaskRequest
    {
        [MessageBodyMember(Name = "ExecuteTask", Namespace = ContractNamespace.Value, Order = 0)]
        public ExecuteTaskRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class ExecuteTaskRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        [DataMember(Order = 2)]
        public long taskId;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string connectorUid;

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public WebData data;
    }

    [MessageContract(IsWrapped = false)]
    public class ExecuteTaskResponse
    {
        [MessageBodyMember(Name = "ExecuteTaskResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public ExecuteTaskResponseBody Body;
    }

    /// <summary>
    /// No members: for ExecuteTask, SaveContext and Terminate, a response that comes back without a
    /// fault is all the caller gets.
    /// </summary>
    [DataContract(Namespace = ContractNamespace.Value)]
    public class ExecuteTaskResponseBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class SaveContextRequest
    {
        [MessageBodyMember(Name = "SaveContext", Namespace = ContractNamespace.Value, Order = 0)]
        public SaveContextRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class SaveContextRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        [DataMember(Order = 2)]
        public long instanceId;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public WebData data;
    }

    [MessageContract(IsWrapped = false)]
    public class SaveContextResponse
    {
        [MessageBodyMember(Name = "SaveContextResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public SaveContextResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class SaveContextResponseBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class TerminateRequest
    {
        [MessageBodyMember(Name = "Terminate", Namespace = ContractNamespace.Value, Order = 0)]
        public TerminateRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class TerminateRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        [DataMember(Order = 2)]
        public long instanceId;

        /// <summary>
        /// A null reason is omitted from the Terminate element.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string reason;
    }

    [MessageContract(IsWrapped = false)]
    public class TerminateResponse
    {
        [MessageBodyMember(Name = "TerminateResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public TerminateResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class TerminateResponseBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class SendMessageRequest
    {
        [MessageBodyMember(Name = "SendMessage", Namespace = ContractNamespace.Value, Order = 0)]
        public SendMessageRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class SendMessageRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string messageTypeName;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public WebData data;
    }

    [MessageContract(IsWrapped = false)]
    public class SendMessageResponse
    {
        [MessageBodyMember(Name = "SendMessageResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public SendMessageResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class SendMessageResponseBody
    {
        /// <summary>
        /// EmitDefaultValue is false, so an absent result element reads back as null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public WorkflowMessageSendResult SendMessageResult;
    }

    [MessageContract(IsWrapped = false)]
    public class SendMessageToInstanceRequest
    {
        [MessageBodyMember(Name = "SendMessageToInstance", Namespace = ContractNamespace.Value, Order = 0)]
        public SendMessageToInstanceRequestBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class SendMessageToInstanceRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string password;

        /// <summary>
        /// Compared with SendMessage, the instance id comes in as the third element, before
        /// messageTypeName and data.
        /// </summary>
        [DataMember(Order = 2)]
        public long instanceId;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string messageTypeName;

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public WebData data;
    }

    [MessageContract(IsWrapped = false)]
    public class SendMessageToInstanceResponse
    {
        [MessageBodyMember(Name = "SendMessageToInstanceResponse", Namespace = ContractNamespace.Value, Order = 0)]
        public SendMessageToInstanceResponseBody Body;
    }

    [DataContract(Namespace = ContractNamespace.Value)]
    public class SendMessageToInstanceResponseBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public WorkflowMessageSendResult SendMessageToInstanceResult;
    }
}
