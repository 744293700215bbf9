using System;
using System.ServiceModel;
namespace Syravex.MelroVex.WebServiceHelper;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing", ConfigurationName="IEventingService", CallbackContract=typeof(IEventingServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IEventingService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Subscribe", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeResp" +
        "onse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeNex" +
        "tivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    void Subscribe(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Subscribe", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeResp" +
        "onse")]
    System.Threading.Tasks.Task SubscribeAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeWith" +
        "Identifier", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeWith" +
        "IdentifierResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeWith" +
        "IdentifierNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    void SubscribeWithIdentifier(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeWith" +
        "Identifier", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeWith" +
        "IdentifierResponse")]
    System.Threading.Tasks.Task SubscribeWithIdentifierAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "NextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    void Unsubscribe(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "Response")]
    System.Threading.Tasks.Task UnsubscribeAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "WithUndentifier", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "WithUndentifierResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "WithUndentifierNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    void UnsubscribeWithUndentifier(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "WithUndentifier", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe" +
        "WithUndentifierResponse")]
    System.Threading.Tasks.Task UnsubscribeWithUndentifierAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier);
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface IEventingServiceCallback {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnCameraCon" +
        "nectionStateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnCameraCon" +
        "nectionStateChangedResponse")]
    void OnCameraConnectionStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.CameraConnectionStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnCameraTam" +
        "peringStateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnCameraTam" +
        "peringStateChangedResponse")]
    void OnCameraTamperingStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.CameraTamperingStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnCustomEven" +
        "tTriggered", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnCustomEven" +
        "tTriggeredResponse")]
    void OnCustomEventTriggered(schemas.syravex.com._2010._04._12.NextivaWS.CustomEventTriggeredEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnDryContact" +
        "ConnectionStateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnDryContact" +
        "ConnectionStateChangedResponse")]
    void OnDryContactConnectionStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.DryContactConnectionStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnDryContact" +
        "StateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnDryContact" +
        "StateChangedResponse")]
    void OnDryContactStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.DryContactStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnMonitor" +
        "ConnectionStateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnMonitor" +
        "ConnectionStateChangedResponse")]
    void OnMonitorConnectionStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.MonitorConnectionStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnMotionSta" +
        "teChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnMotionSta" +
        "teChangedResponse")]
    void OnMotionStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.MotionStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnOutputRel" +
        "ayConnectionStateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnOutputRel" +
        "ayConnectionStateChangedResponse")]
    void OnOutputRelayConnectionStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayConnectionStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnDigitalPre" +
        "setConnectionStateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnDigitalPre" +
        "setConnectionStateChangedResponse")]
    void OnDigitalPresetConnectionStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.DigitalPresetConnectionStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnVideoSign" +
        "alStateChanged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnVideoSign" +
        "alStateChangedResponse")]
    void OnVideoSignalStateChanged(schemas.syravex.com._2010._04._12.NextivaWS.VideoSignalStateChangedEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnAlarmTrig" +
        "gered", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnAlarmTrig" +
        "geredResponse")]
    void OnAlarmTriggered(schemas.syravex.com._2010._04._12.NextivaWS.AlarmTriggeredEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnAudioAna" +
        "lyticRuleViolation", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnAudioAna" +
        "lyticRuleViolationResponse")]
    void OnAudioAnalyticRuleViolation(schemas.syravex.com._2010._04._12.NextivaWS.AudioAnalyticEventArgs e);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnAlarmAck" +
        "nowledged", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/OnAlarmAck" +
        "nowledgedResponse")]
    void OnAlarmAcknowledged(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgedEventArgs e);
}
