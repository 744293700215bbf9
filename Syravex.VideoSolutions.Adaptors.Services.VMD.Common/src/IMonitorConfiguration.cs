/*
 * Declares the settings of one monitor output: its number and name, connector type and layout, and
 * whether it is primary and active.
 */
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IMonitorConfiguration
    {
        int Number { get; set; }
        string Name { get; set; }
        ConnectorType ConnectorType { get; set; }
        bool Primary { get; set; }
        LayoutType Layout { get; set; }
        bool Active { get; set; }                
    }
}
