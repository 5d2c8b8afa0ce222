namespace WorkflowRunner.Service.WorkflowRunService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WFPWebServiceSoapClient : System.ServiceModel.ClientBase<WFPWebServiceSoap>, WFPWebServiceSoap {
        
        public WFPWebServiceSoapClient() {
        }
        
        public WFPWebServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WFPWebServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WFPWebServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WFPWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RunResponse WFPWebServiceSoap.Run(RunRequest request) {
            return base.Channel.Run(request);
        }
        
        public long Run(string userName, string password, string token, string instanceName, WebData data) {
            RunRequest inValue = new RunRequest();
            inValue.Body = new RunRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.token = token;
            inValue.Body.instanceName = instanceName;
            inValue.Body.data = data;
            RunResponse retVal = ((WFPWebServiceSoap)(this)).Run(inValue);
            return retVal.Body.RunResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStatusResponse WFPWebServiceSoap.GetStatus(GetStatusRequest request) {
            return base.Channel.GetStatus(request);
        }
        
        public int GetStatus(string userName, string password, long instanceId) {
            GetStatusRequest inValue = new GetStatusRequest();
            inValue.Body = new GetStatusRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.instanceId = instanceId;
            GetStatusResponse retVal = ((WFPWebServiceSoap)(this)).GetStatus(inValue);
            return retVal.Body.GetStatusResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadContextResponse WFPWebServiceSoap.LoadContext(LoadContextRequest request) {
            return base.Channel.LoadContext(request);
        }
        
        public WebData LoadContext(string userName, string password, long instanceId) {
            LoadContextRequest inValue = new LoadContextRequest();
            inValue.Body = new LoadContextRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.instanceId = instanceId;
            LoadContextResponse retVal = ((WFPWebServiceSoap)(this)).LoadContext(inValue);
            return retVal.Body.LoadContextResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetActiveTasksResponse WFPWebServiceSoap.GetActiveTasks(GetActiveTasksRequest request) {
            return base.Channel.GetActiveTasks(request);
        }
        
        public TaskInfo[] GetActiveTasks(string userName, string password, long instanceId) {
            GetActiveTasksRequest inValue = new GetActiveTasksRequest();
            inValue.Body = new GetActiveTasksRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.instanceId = instanceId;
            GetActiveTasksResponse retVal = ((WFPWebServiceSoap)(this)).GetActiveTasks(inValue);
            return retVal.Body.GetActiveTasksResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExecuteTaskResponse WFPWebServiceSoap.ExecuteTask(ExecuteTaskRequest request) {
            return base.Channel.ExecuteTask(request);
        }
        
        public void ExecuteTask(string userName, string password, long taskId, string connectorUid, WebData data) {
            ExecuteTaskRequest inValue = new ExecuteTaskRequest();
            inValue.Body = new ExecuteTaskRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.taskId = taskId;
            inValue.Body.connectorUid = connectorUid;
            inValue.Body.data = data;
            ((WFPWebServiceSoap)(this)).ExecuteTask(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveContextResponse WFPWebServiceSoap.SaveContext(SaveContextRequest request) {
            return base.Channel.SaveContext(request);
        }
        
        public void SaveContext(string userName, string password, long instanceId, WebData data) {
            SaveContextRequest inValue = new SaveContextRequest();
            inValue.Body = new SaveContextRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.instanceId = instanceId;
            inValue.Body.data = data;
            ((WFPWebServiceSoap)(this)).SaveContext(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TerminateResponse WFPWebServiceSoap.Terminate(TerminateRequest request) {
            return base.Channel.Terminate(request);
        }
        
        public void Terminate(string userName, string password, long instanceId, string reason) {
            TerminateRequest inValue = new TerminateRequest();
            inValue.Body = new TerminateRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.instanceId = instanceId;
            inValue.Body.reason = reason;
            ((WFPWebServiceSoap)(this)).Terminate(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendMessageResponse WFPWebServiceSoap.SendMessage(SendMessageRequest request) {
            return base.Channel.SendMessage(request);
        }
        
        public WorkflowMessageSendResult SendMessage(string userName, string password, string messageTypeName, WebData data) {
            SendMessageRequest inValue = new SendMessageRequest();
            inValue.Body = new SendMessageRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.messageTypeName = messageTypeName;
            inValue.Body.data = data;
            SendMessageResponse retVal = ((WFPWebServiceSoap)(this)).SendMessage(inValue);
            return retVal.Body.SendMessageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendMessageToInstanceResponse WFPWebServiceSoap.SendMessageToInstance(SendMessageToInstanceRequest request) {
            return base.Channel.SendMessageToInstance(request);
        }
        
        public WorkflowMessageSendResult SendMessageToInstance(string userName, string password, long instanceId, string messageTypeName, WebData data) {
            SendMessageToInstanceRequest inValue = new SendMessageToInstanceRequest();
            inValue.Body = new SendMessageToInstanceRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.instanceId = instanceId;
            inValue.Body.messageTypeName = messageTypeName;
            inValue.Body.data = data;
            SendMessageToInstanceResponse retVal = ((WFPWebServiceSoap)(this)).SendMessageToInstance(inValue);
            return retVal.Body.SendMessageToInstanceResult;
        }
    }
}
