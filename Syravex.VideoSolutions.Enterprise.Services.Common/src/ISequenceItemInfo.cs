/*
 * A sequence step: video source, delay and preset, plus a link back to its sequence.
 */
namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface ISequenceItemInfo
    {
        int VideoSourceId { get; set; }
        int Delay { get; set; }
        int Preset { get; set; }
        ISequenceInfo SequenceInfo { get; set; }
    }
}
