namespace WorkflowRunner.Service.WorkflowRunService
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.elma-bpm.ru/WFPWebService/", ConfigurationName = "WorkflowRunService.WFPWebServiceSoap")]
    public interface WFPWebServiceSoap
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/Run", ReplyAction = "*")]
        RunResponse Run(RunRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/GetStatus", ReplyAction = "*")]
        GetStatusResponse GetStatus(GetStatusRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/LoadContext", ReplyAction = "*")]
        LoadContextResponse LoadContext(LoadContextRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/GetActiveTasks", ReplyAction = "*")]
        GetActiveTasksResponse GetActiveTasks(GetActiveTasksRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/ExecuteTask", ReplyAction = "*")]
        ExecuteTaskResponse ExecuteTask(ExecuteTaskRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/SaveContext", ReplyAction = "*")]
        SaveContextResponse SaveContext(SaveContextRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/Terminate", ReplyAction = "*")]
        TerminateResponse Terminate(TerminateRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/SendMessage", ReplyAction = "*")]
        SendMessageResponse SendMessage(SendMessageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.elma-bpm.ru/WFPWebService/SendMessageToInstance", ReplyAction = "*")]
        SendMessageToInstanceResponse SendMessageToInstance(SendMessageToInstanceRequest request);
    }
}
