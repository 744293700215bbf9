using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// An object that reports diagnostic values (counters, states) by name.
    /// </summary>
    public interface IDiagnosticProvider
    {
        /// <summary>The diagnostics the object supports, by name.</summary>
        PropertyBag GetSupportedDiagnostics();

        /// <summary>The current values of the named diagnostics.</summary>
        PropertyBag GetDiagnostics(StringList diagnosticNames);
    }
}
