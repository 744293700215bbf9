/*
 * Declares a single handler for UDPCredentials received from a unit.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IVmdRegistration
    {
        void ProcessCredentials(UDPCredentials credentials);
    }
}
