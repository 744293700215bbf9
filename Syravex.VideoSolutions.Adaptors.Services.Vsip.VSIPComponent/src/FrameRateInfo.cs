/*
 * Pairs a frame-rate string in dsf form with its vsip counterpart, both fixed at construction and
 * exposed read-only, with null or empty values kept as given.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VSIPComponent
{
    internal sealed class FrameRateInfo
    {
        private readonly string m_dsfValue;
        private readonly string m_vsipValue;
        internal FrameRateInfo(string dsfValue, string vsipValue)
        {
            m_dsfValue = dsfValue;
            m_vsipValue = vsipValue;
        }
        internal string DsfValue { get { return m_dsfValue; } }
        internal string VsipValue { get { return m_vsipValue; } }
    }
}
