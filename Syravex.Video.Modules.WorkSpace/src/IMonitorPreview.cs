/*
 * Preview view whose tab title can be read and replaced.
 */
namespace Syravex.Video.Modules.WorkSpace
{
    public interface IMonitorPreview
    {
        string TabTitle { get; set; }
    }
}
