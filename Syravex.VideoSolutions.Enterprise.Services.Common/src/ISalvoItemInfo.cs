/*
 * Each salvo item holds a monitor id, a sequence id and SiteVMID.
 */
namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface ISalvoItemInfo
    {
        int MonitorId { get; set; }
        int SequenceId { get; set; }
        int SiteVMID { get; set; }
    }
}
