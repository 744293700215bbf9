using Syravex.VideoSolutions.Collections;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// A grooming plug-in: the grooming service configures it and calls <see cref="DoWork"/> until
    /// it reports that nothing is left to groom.
    /// </summary>
    public interface IGroomer : IPlugIn
    {
        /// <summary>The groomer's settings; set from the service's configured groomers.</summary>
        PropertyBag Configuration { get; set; }

        /// <summary>Grooms one batch and tells whether work is left.</summary>
        GroomingWorkResults DoWork();

        /// <summary>The groomer's running totals.</summary>
        PropertyBag GetDiagnostics();
    }
}
