using System.Collections.Generic;
using Syravex.VideoSolutions.Collections;


namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Virtual Matrix Connector Interface
    /// </summary>
    public interface IVirtualMatrixConnectorManager
    {
        /// <summary>
        /// Sets Sequences information in virtual matrix devices server.
        /// </summary>
        /// <param name="SequenceInfoList">Sequence settings array</param>
        /// <param name="VMConfigurationPropertyBag">VMConfigurationPropertyBag</param>
        /// <param name="outSequenceInfoList">out parameter - resulting sequence settings array</param>
        /// <param name="outVMConfigurationPropertyBag">out parameter - resulting VMConfigurationPropertyBag</param>
        void SetSequenceInfos(VMSequenceInfo[] SequenceInfoList, PropertyBag VMConfigurationPropertyBag,  out VMSequenceInfo[] outSequenceInfoList, out PropertyBag outVMConfigurationPropertyBag);

        /// <summary>
        /// Sets Salvo information in virtual matrix devices server.
        /// </summary>
        /// <param name="SalvoInfoList">Salvo settings array</param>
        /// <param name="VMConfigurationPropertyBag">VMConfigurationPropertyBag</param>
        /// <param name="outSalvoInfoList">out parameter - resulting salvo settings array</param>
        /// <param name="outVMConfigurationPropertyBag">out parameter - resulting VMConfigurationPropertyBag</param>
        void SetSalvosInfos(VMSalvoInfo[] SalvoInfoList, PropertyBag VMConfigurationPropertyBag, out VMSalvoInfo[] outSalvoInfoList, out PropertyBag outVMConfigurationPropertyBag);

        /// <summary>
        /// Sets Virtual Matrix configuration to the device server.
        /// </summary>
        /// <param name="vmGlobalConfiguration">PropertyBag with VM configurations</param>
        bool SetVMConfiguration(PropertyBag vmGlobalConfiguration);

        /// <summary>
        /// Gets Virtual Matrix configuration from the device server.
        /// </summary>
        PropertyBag GetVMConfiguration();

        /// <summary>
        /// Get Screens
        /// </summary>
        /// <returns>List of screens</returns>
        List<VMScreenInfo> GetScreenInfos();
    }

}
