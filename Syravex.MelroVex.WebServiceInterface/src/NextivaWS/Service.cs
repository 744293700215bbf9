using System.ServiceModel;
using Syravex.Vms.CommonBusinessLayer;

namespace schemas.syravex.com._2010._04._12.NextivaWS
{
    /// <summary>
    /// The operations of the site's core web service (the NextivaWS "IService" contract) that the
    /// business layer serves.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/", Name = "IService")]
    public interface IServiceOperations
    {
        /// <summary>
        /// The site's active recorders that <paramref name="_filter"/> selects, each with its disks.
        /// </summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecorders",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecordersResponse")]
        [FaultContract(typeof(NextivaWSFault), Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecordersNextivaWSFaultFault", Name = "NextivaWSFault")]
        RecorderInfo[] RetrieveRecorders(RecorderSearchFilter _filter);
    }

    /// <summary>
    /// The site's core web service: one instance serves every call, and the related services
    /// (configuration, media, devices, diagnostics, eventing) are built on it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class Service : IServiceOperations
    {
        /// <summary>
        /// Asks the business layer's recording manager.
        /// </summary>
        public RecorderInfo[] RetrieveRecorders(RecorderSearchFilter _filter)
        {
            return new RecordingManager().RetrieveRecorders(_filter).ToArray();
        }
    }
}
