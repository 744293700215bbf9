/*
 * Lists channel state changes and the callback that reports one with a channel's name and id.
 */
using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public enum ChannelStateChangeType
    {
        Failed
        ,Lost
        ,Restored
        ,Succeeded
        ,Timeout
        ,Removed
        ,Started
    }

    public delegate void ChannelStateChange(ChannelStateChangeType state,string name, Guid id);
}
