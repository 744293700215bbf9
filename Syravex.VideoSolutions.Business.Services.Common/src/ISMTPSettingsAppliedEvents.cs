using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// This event is triggered whenever all SMTP settings have been applied.
    /// </summary>
    [Syravex.VideoSolutions.Services.Common.EventInterface]
    public interface ISMTPSettingsAppliedEvents
    {
        /// <summary>
        /// This event is triggered when the SMTP settings have been applied.
        /// </summary>
        /// <param name="serverName">SMTP Server Name</param>
        /// <param name="serverPort">SMTP Server Port</param>
        /// <param name="emailAddressFrom">Email address shown in the From field</param>
        [Syravex.VideoSolutions.Services.Common.Topic(DisplayName = "SMTP Settings Applied",
            Description = "This event is triggered once the SMTP settings have been applied.",
            WorkflowEnabled = false,
            Path = "/Syravex/VideoSolutions/Business/Services/OnSMTPSettingsApplied")]
        void OnSMTPSettingsApplied(
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "Server Name",
                Description = "SMTP Server Name.")]
                string serverName,
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "Server Port",
                Description = "SMTP Server Port.")]
                Nullable<int> serverPort,
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "Email Address From",
                Description = "Email address shown in the From field.")]
                string emailAddressFrom);
    }
}
