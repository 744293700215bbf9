using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>The lease that keeps the monitoring of a channel's pin alive.</summary>
    public class LeaseInfo : Lease
    {
        /// <summary>The lease of the given channel's monitoring.</summary>
        public LeaseInfo(Channel channel)
        {
            Channel = channel;
            Name = channel.Name;
        }

        /// <summary>The channel.</summary>
        public Channel Channel { get; private set; }
    }
}
