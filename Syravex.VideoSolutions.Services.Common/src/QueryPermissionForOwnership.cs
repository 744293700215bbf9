using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Services.Common
{
    /// <summary>
    /// This handler is used by centralized ownership arbitration logic in order to determine 
    /// whether the end user or a service has a permission to take ownership of an entity.
    /// A registered listener can provide its own evaluation that will tell whether the
    /// requesting agent is currently allowed to retrieve the ownership.
    /// </summary>
    /// <returns>true if the agent can take a control over the entity, false otherwise</returns>
    public delegate bool QueryPermissionForOwnership(string uniqueId, MobilityOwnershipType ownershipType);
}
