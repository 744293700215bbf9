using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Services.Common
{
    /// <summary>
    /// This handler is called in response to a TakeOwnership request in the case of 
    /// centralized ownership arbitration logic. A service can own only one notification
    /// per entity. A client that attempts to set another notification function will 
    /// overwrite the last notification.
    /// For the case of different ownership scenarios, the service should raise the notification 
    /// function before actually taking a control over an entity.
    /// </summary>
    public delegate void TakeOwnershipNotification(string uniqueId, MobilityOwnershipType ownershipType);
}
