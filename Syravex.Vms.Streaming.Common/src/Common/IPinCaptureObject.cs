/*
 * Returned by IStreamController.Connect; pairs AddRef/Release with an untyped implementation and
 * sample count.
 */
namespace Syravex.Vms.Streaming.Common
{
    public interface IPinCaptureObject
    {
        void AddRef();
        void Release();

        object Imp { get; }
        long SampleCount { get; }
    }
}
