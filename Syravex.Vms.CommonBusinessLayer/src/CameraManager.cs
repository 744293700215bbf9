using System.Collections.Generic;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.Vms.CommonBusinessLayer
{
    /// <summary>
    /// Answers the web services' camera searches from the site's database.
    /// </summary>
    public class CameraManager
    {
        /// <summary>
        /// The cameras <paramref name="_searchFilter"/> selects, in its order (all of them for a null
        /// filter).
        /// </summary>
        public List<NextivaWS.CameraBasicInfo> GetCameras(NextivaWS.CameraBasicSearchFilter _searchFilter)
        {
            BusinessLayer.SystemLogger.Debug("CameraManager->GetCameras");

            string localSite = Syravex.VideoSolutions.ConfigurationSettings.GetConfigurationSettings().SiteInfo.SiteID;
            List<NextivaWS.CameraBasicInfo> cameras = new List<NextivaWS.CameraBasicInfo>();
            foreach (CameraDTO dto in new CamerasDM(Security.GetAuthenticationToken()).GetCameras(SearchFilterUtils.ToDtoFilter(_searchFilter)))
            {
                cameras.Add(new NextivaWS.CameraBasicInfo
                {
                    ResourceID = dto.CameraID.ToString(),
                    SiteResourceID = localSite,
                    Name = dto.CameraName,
                    IsPtz = dto.IsPtz,
                    IsAudio = dto.HasAudio
                });
            }
            return cameras;
        }
    }

    /// <summary>
    /// Answers the web services' output relay queries from the site's database.
    /// </summary>
    public class OutputRelayManager
    {
        /// <summary>
        /// The last state stored for the relay <paramref name="_relayID"/>; Unknown for a relay the
        /// site does not hold or whose state is not known.
        /// </summary>
        public NextivaWS.OutputRelayStates GetOutputRelayState(NextivaWS.OutputRelayID _relayID)
        {
            BusinessLayer.SystemLogger.Debug("OutputRelayManager->GetOutputRelayState " + _relayID.ResourceID);

            int relayID;
            string state = int.TryParse(_relayID.ResourceID, out relayID)
                ? new OutputRelaysDM(Security.GetAuthenticationToken()).GetOutputRelayState(relayID)
                : null;
            return Helpers.Converter.ConvertOutputRelayState(state);
        }
    }
}
