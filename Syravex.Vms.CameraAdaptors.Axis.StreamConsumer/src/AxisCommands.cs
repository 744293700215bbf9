/*
 * Holds two relative command paths as static strings, for restarting a stream and the server.
 */
namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
	public sealed class AxisCommands
	{
		//
		// internal methods
		//
		public static readonly string RestartMpeg4Stream = "mpeg4/restart_stream";
		public static readonly string RestartServer = "admin/restart";
	}
}
