using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
namespace Syravex.MelroVex.WebServiceHelper;

[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[ServiceContract(ConfigurationName="ISystemEventService", SessionMode=SessionMode.Required, Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing", CallbackContract=typeof(ISystemEventServiceCallback))]
public interface ISystemEventService
{
    [OperationContract(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Subscri" +
        "be", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Subscri" +
        "beResponse")]
    [FaultContract(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Subscri" +
        "beNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    void Subscribe(string name, string publicKey);
    
    [OperationContract(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Subscri" +
        "be", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Subscri" +
        "beResponse")]
    System.Threading.Tasks.Task SubscribeAsync(string name, string publicKey);
    
    [OperationContract(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Unsubsc" +
        "ribe", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Unsubsc" +
        "ribeResponse")]
    [FaultContract(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Unsubsc" +
        "ribeNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    void Unsubscribe(string name);
    
    [OperationContract(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Unsubsc" +
        "ribe", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Unsubsc" +
        "ribeResponse")]
    System.Threading.Tasks.Task UnsubscribeAsync(string name);
}

[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface ISystemEventServiceCallback
{
    [OperationContract(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/GetEnte" +
        "rpriseUser", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/GetEnte" +
        "rpriseUserResponse")]
    schemas.syravex.com._2010._04._12.NextivaWS.EnterpriseUserInfo GetEnterpriseUser(schemas.syravex.com._2010._04._12.NextivaWS.UserValidationInfo userValidationInfo);
}
