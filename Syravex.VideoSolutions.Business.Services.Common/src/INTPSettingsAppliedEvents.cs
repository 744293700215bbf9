namespace Syravex.VideoSolutions.Business.Services.Common
{    
    /// <summary>
    /// This event is triggered whenever all NTP settings have been applied.
    /// The percent complete and any error messages are sent.
    /// </summary>
    [Syravex.VideoSolutions.Services.Common.EventInterface]
    public interface INTPSettingsAppliedEvents
    {
        /// <summary>
        /// This event is triggered when the NTP settings have been applied.
        /// </summary>
        /// <param name="percent">Percent complete applying NTP settings to units</param>
        /// <param name="errorMsg">Detail of errors occurring when applying NTP on units</param>
        [Syravex.VideoSolutions.Services.Common.Topic(DisplayName = "NTP Settings Applied",
            Description = "This event is triggered once the NTP settings have been applied.",
            WorkflowEnabled = false,
            Path="/Syravex/VideoSolutions/Business/Services/OnNTPSettingsApplied")]
        void OnNTPSettingsApplied(
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "Percent",
                Description = "Percent complete applying NTP settings to units.")]
                int percent,
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "ErrorMessage",
                Description = "Detail of errors occurring when applying NTP on units.")]
                string errorMsg);
    }
}
