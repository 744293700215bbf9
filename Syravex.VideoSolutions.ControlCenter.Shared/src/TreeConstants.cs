namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// The kinds of service node of the device trees (values of DataNode.Type, as bytes).
    /// </summary>
    public enum TYPES : byte
    {
        /// <summary>A recorder.</summary>
        DATANODE_RECORDER = 30,
        /// <summary>A recorder's adaptor.</summary>
        DATANODE_RECORDERADAPTOR = 31,
        /// <summary>A video decoder.</summary>
        DATANODE_DECODER = 32,
        /// <summary>A two-way audio server.</summary>
        DATANODE_TWOWAYAUDIOSERVER = 33,
        /// <summary>A broadcast video output.</summary>
        DATANODE_BROADCAST_VIDEOOUTPUT = 34,
    }

    /// <summary>
    /// Whether the service a node stands for is reached (values of DataNode.Status).
    /// </summary>
    public enum ONLINE_STATUS
    {
        /// <summary>Not reached.</summary>
        OFFLINE = 0,
        /// <summary>Reached.</summary>
        ONLINE = 1,
    }

    /// <summary>
    /// The images of the tree nodes (values of DataNode.ImageIndex).
    /// </summary>
    public enum TREEIMAGES
    {
        /// <summary>A camera.</summary>
        CAMERA = 1,
        /// <summary>A camera recorded on two recorders.</summary>
        DUAL_RECORDING = 2,
    }
}

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>The kinds of node of the settings trees (values of DataNode.Type).</summary>
    public enum NodeType
    {
        /// <summary>A log or audit trail of the reporter.</summary>
        Logging = 200,
    }

    /// <summary>An editing control that writes its value into the property bag it edits.</summary>
    public interface IPropertyBagCompliant
    {
        /// <summary>Writes the control's value into its bag.</summary>
        void SaveValue();
    }
}
