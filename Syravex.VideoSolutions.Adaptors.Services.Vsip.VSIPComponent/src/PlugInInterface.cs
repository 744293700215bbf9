/*
 * Declares an internal callback that receives the StreamId of a closed stream.
 */
using Syravex.Vms.Streaming.Common;

namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VSIPComponent
{
    internal delegate void StreamHasBeenClosed(StreamId streamId);
}
