using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>The messages of this assembly.</summary>
    internal static class AssemblyStrings
    {
        /// <summary>The audit trail's entries.</summary>
        public static readonly IAuditStrings Audit = MessageInterface.Implement<IAuditStrings>();
    }

    /// <summary>Entries the server's managers write to the audit trail.</summary>
    [MessageInterfaceInternal]
    internal interface IAuditStrings
    {
        /// <summary>Camera {0} added to camera group {1}.</summary>
        [DefaultMessage("Camera {0} added to camera group {1}.")]
        MessageString CameraAddedToCameraGroup { get; }

        /// <summary>Camera {0} removed from camera group {1}.</summary>
        [DefaultMessage("Camera {0} removed from camera group {1}.")]
        MessageString CameraRemovedFromCameraGroup { get; }

        /// <summary>Media gateway {0} configuration modified.</summary>
        [DefaultMessage("Media gateway {0} configuration modified.")]
        MessageString MediaGatewayConfigurationModified { get; }

        /// <summary>Media gateway {0} configuration deleted.</summary>
        [DefaultMessage("Media gateway {0} configuration deleted.")]
        MessageString MediaGatewayConfigurationDeleted { get; }
    }
}
