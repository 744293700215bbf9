/*
 * Error codes with explicit values: zero is Ok, and the others report a unit not found or not
 * configured.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public enum VMDErrorCode
    {
        Ok = 0,
        UnitNotFound = 1,
        UnitNotConfigured = 2
    }
}
