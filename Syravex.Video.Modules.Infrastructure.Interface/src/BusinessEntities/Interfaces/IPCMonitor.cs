/*
 * Describes a monitor by a logical id, a physical id and its read-only screen bounds.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System.Drawing;

    public interface IPCMonitor
    {
        int LogicalID { get; set; }

        int PhysicalID { get; set; }

        Rectangle Bounds { get; }
    }
}
