using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// The OVReady state of one camera, as changed through <see cref="IOVReady.SetOVReadyEnabledState"/>.
    /// </summary>
    [Serializable]
    public class OVReadyBaseEntity
    {
    }

    /// <summary>
    /// A camera and its OVReady state, as listed by <see cref="IOVReady.GetOVReadyCameras"/>.
    /// </summary>
    [Serializable]
    public class OVReadyDeviceEntity : OVReadyBaseEntity
    {
    }
}
