#pragma warning disable 1591
namespace Syravex.MelroVex.WebServiceHelper;
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement", ConfigurationName="IDeviceManagementService")]
public interface IDeviceManagementService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/GetOutputRelays", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "GetOutputRelaysResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService" +
        "/GetOutputRelaysNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayInfo[] GetOutputRelays(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelaySearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/GetOutputRelays", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "GetOutputRelaysResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayInfo[]> GetOutputRelaysAsync(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelaySearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/GetDryContacts", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "GetDryContactsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService" +
        "/GetDryContactsNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.DryContactInfo[] GetDryContacts(schemas.syravex.com._2010._04._12.NextivaWS.DryContactSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/GetDryContacts", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "GetDryContactsResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.DryContactInfo[]> GetDryContactsAsync(schemas.syravex.com._2010._04._12.NextivaWS.DryContactSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/GetOutputRelayState", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "GetOutputRelayStateResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService" +
        "/GetOutputRelayStateNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates GetOutputRelayState(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID outputRelayID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/GetOutputRelayState", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "GetOutputRelayStateResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates> GetOutputRelayStateAsync(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID outputRelayID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/SetOutputRelayState", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "SetOutputRelayStateResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService" +
        "/SetOutputRelayStateNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    void SetOutputRelayState(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID[] outputRelayIDs, schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates state);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagement" +
        "Service/SetOutputRelayState", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/" +
        "SetOutputRelayStateResponse")]
    System.Threading.Tasks.Task SetOutputRelayStateAsync(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID[] outputRelayIDs, schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates state);
}
#pragma warning restore 1591
