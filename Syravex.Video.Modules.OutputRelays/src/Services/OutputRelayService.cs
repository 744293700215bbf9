/*
 * Reads and writes output relays through a per-site relay manager. The multi-site helper is taken
 * from root WorkItem state at construction. GetOutputRelayManager returns a manager only for a
 * known site that is online. GetOutputRelaysFromCamera turns each relay reported for the camera
 * into a ReviewOutputRelay and keeps the site object in SDKObject, and SetOutputRelayState later
 * writes back through that same object.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.OutputRelays.Services
{
    public class OutputRelayService : BaseManagerService, IOutputRelayService
    {
        private WorkItem m_WorkItem = null;
        private MultiSiteHelper m_MultiSiteManager = null;
        [InjectionConstructor]
        public OutputRelayService([ServiceDependency] WorkItem workItem)
        {
            m_WorkItem = workItem;
            // The as cast leaves the field null if the state entry is missing or of another type.
            m_MultiSiteManager = m_WorkItem.RootWorkItem.State["MultiSiteManager"] as MultiSiteHelper;
        }

        #region IOutputRelayService Members

        public List<IReviewOutputRelay> GetOutputRelaysFromCamera(IReviewCamera camera)
        {

            List<IReviewOutputRelay> outputs = new List<IReviewOutputRelay>();
            IOutputRelayManager outputRelayManager = GetOutputRelayManager(camera.SiteID);
            // An unknown or offline site gives an empty list rather than an error.
            if (outputRelayManager == null) return outputs;
            // The camera's ResourceID is parsed as an int, so a non-numeric ID throws
            // FormatException to the caller.
            DataObjectCollection  objRelays = outputRelayManager.GetOutputRelaysByCameraID(int.Parse(camera.ResourceID));
            foreach (IOutputRelay extOutpoutRelay in objRelays)
            {
                ReviewOutputRelay outputRelay = new ReviewOutputRelay();
                outputRelay.Name = extOutpoutRelay.Name;
                outputRelay.ID = extOutpoutRelay.ResourceID;
                outputRelay.SiteID = camera.SiteID;
                // Only OutputRelayStates.On maps to true; every other state becomes false.
                outputRelay.State = extOutpoutRelay.State == OutputRelayStates.On;
                // Keeping the site object lets SetOutputRelayState update and save the same relay
                // later.
                outputRelay.SDKObject = extOutpoutRelay;
                outputs.Add(outputRelay);
            }
            return outputs;
        }

        /// <summary>
        /// Copies the client state into the site object and saves it; with no site object nothing
        /// is saved and true is returned; with the site unknown or not online nothing is saved and
        /// false is returned.
        /// </summary>
        public bool SetOutputRelayState(IReviewOutputRelay outputRelay)
        {
            // The direct cast lets a null SDKObject through to the skip below but throws if the
            // object is not an IOutputRelay.
            var updatedRelay = (IOutputRelay)outputRelay.SDKObject;
            if (updatedRelay != null)
            {
                //set on
                if (outputRelay.State)
                {
                    // The site object's state is changed before the manager lookup, so it keeps
                    // the new state even when the site then turns out to be offline.
                    updatedRelay.State = OutputRelayStates.On;
                }
                else
                {
                    updatedRelay.State = OutputRelayStates.Off;
                }
                IOutputRelayManager outputRelayManager = GetOutputRelayManager(outputRelay.SiteID);
                if (outputRelayManager == null) return false;
                outputRelayManager.UpdateOutputRelay(updatedRelay);
            }
            return true;
        }

        #endregion

        private IOutputRelayManager GetOutputRelayManager(string siteID)
        {
            INextivaSite nextivaSite = m_MultiSiteManager.GetNextivaSite(siteID);
            IOutputRelayManager outputRelayManager = null;
            if (nextivaSite != null && nextivaSite.NextivaSiteStatus == NextivaStatus.OnLine)
            {
                // The manager is fetched from the online site by a fixed identifier; if the result
                // is not an IOutputRelayManager, null is returned.
                outputRelayManager = nextivaSite.GetObject("EAC3113F-A401-42b9-8989-9FF61DF30BC9") as IOutputRelayManager;
            }
            return outputRelayManager;
        }
    }
}
