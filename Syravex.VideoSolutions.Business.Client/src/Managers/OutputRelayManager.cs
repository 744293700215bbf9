/*
 * Reads and switches the output relays attached to one camera of a site. GetOutputRelaysByCameraID
 * asks the output relay service for that camera's relays and wraps each one in an OutputRelay
 * bound to this manager. A caller changes State on that object locally, then hands it to
 * UpdateOutputRelay, which sends the relay ID and the new state back to the service. Only the ID
 * and state are sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The output relays of a site's cameras, read and switched through the site's output relay
    /// service.
    /// </summary>
    [SDKCreatable]
    [Guid("EAC3113F-A401-42b9-8989-9FF61DF30BC9")]
    internal class OutputRelayManager : ManagerSkeleton, IOutputRelayManager
    {
        internal const string ServiceName = "OutputRelayManager";

        /// <inheritdoc/>
        public DataObjectCollection GetOutputRelaysByCameraID(int cameraResourceID)
        {
            List<OutputRelayDC> relays = Call<IOutputRelayManagerService, List<OutputRelayDC>>(ServiceName, s => s.GetOutputRelaysByCameraID(cameraResourceID));
            // Each relay keeps this manager so it can report its site; relays are wrapped in the
            // order the service returned them.
            return new DataObjectCollection(relays.Select(r => new OutputRelay(this, r)));
        }

        /// <inheritdoc/>
        public void UpdateOutputRelay(object outputRelay)
        {
            // Only OutputRelay instances created here carry the record needed for the update; any
            // other object, or null, gets an InvalidArgument error before any service call is
            // made.
            OutputRelay relay = outputRelay as OutputRelay;
            if (relay == null)
            {
                throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "The object is no output relay of this SDK.", null);
            }
            // The ID and state are read from the record now, so the values sent are those set
            // before this call.
            OutputRelayDC data = relay.Data;
            // The service call gives no result, so the lambda returns null to fit Call's
            // result-returning form.
            Call<IOutputRelayManagerService, object>(ServiceName, s => { s.SetOutputRelayState(data.OutputRelayID, data.State); return null; });
        }
    }

    /// <summary>
    /// An output relay of a site, as its site's output relay service described it; its state is
    /// changed in place until saved.
    /// </summary>
    internal class OutputRelay : IOutputRelay
    {
        private readonly OutputRelayManager m_Manager;

        public OutputRelay(OutputRelayManager _manager, OutputRelayDC _data)
        {
            m_Manager = _manager;
            Data = _data;
        }

        internal OutputRelayDC Data { get; private set; }

        public string Name
        {
            get { return Data.Name; }
        }

        public OutputRelayStates State
        {
            get { return Data.State; }
            // Changes only the local record; the relay switches when the object is passed to
            // UpdateOutputRelay.
            set { Data.State = value; }
        }

        public string ResourceID
        {
            get { return Data.OutputRelayID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            get { return new DataObjectIdentifier(m_Manager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_Manager.NextivaSite; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
