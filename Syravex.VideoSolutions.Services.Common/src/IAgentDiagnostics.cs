namespace Syravex.VideoSolutions.Services.Common
{
    /// <summary>
    /// Should be implemented by all agents if they want the ability to return diagnostics on themselves.
    /// </summary>
    public interface IAgentDiagnostics
    {
        /// <summary>
        /// Return an AgentDiagnostics object describing this agent.
        /// </summary>
        AgentDiagnostics GetDiagnostics();
    }
}
