// Stand-in for the Media Foundation player's type library (SyravexMediaFoundationCommon): the
// pipeline kinds the media framework builder chooses between. The Media Foundation player itself
// is a Windows renderer that is not on this machine.
namespace SyravexMediaFoundationCommon
{
    /// <summary>Kind of media-gateway pipeline.</summary>
    public enum MfPipelineType
    {
        CapturePipeline = 0,
        TranscoderPipeline = 1,
    }
}
