namespace Syravex.Vms.DeviceManagement.Common
{
    /// <summary>
    /// Outcome of an operation a device was asked to carry out (e.g. stopping a multicast stream).
    /// </summary>
    public enum EDeviceOperationResult
    {
        Success = 0,
        Failure = 1,
    }
}
