/*
 * Holds five general settings fixed at construction and exposed through read-only properties; no
 * validation or unit conversion happens here.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class VMGeneralSetting
    {
        // Members
        private int m_playbackDelay;
        private int m_minimumPlaybackDuration;
        private int m_defaultDwellTime;
        /// <summary>
        /// Kept exactly as given, as a string; nothing here parses it.
        /// </summary>
        private string m_starveModeOnSwitch;
        private int m_alarmQueueLength;

        // Constructors
        public VMGeneralSetting(int playbackDelay, int minimumPlaybackDuration, int defaultDwellTime, string starveModeOnSwitch, int alarmQueueLength)
        {
            // Values are stored unchecked, and there are no setters, so changing a setting means
            // building a new instance.
            m_playbackDelay = playbackDelay;
            m_minimumPlaybackDuration = minimumPlaybackDuration;
            m_defaultDwellTime = defaultDwellTime;
            m_starveModeOnSwitch = starveModeOnSwitch;
            m_alarmQueueLength = alarmQueueLength;
        }

        // Properties
        public int PlaybackDelay
        {
            get { return m_playbackDelay; }
        }
        public int MinimumPlaybackDuration
        {
            get { return m_minimumPlaybackDuration; }
        }
        public int DefaultDwellTime
        {
            get { return m_defaultDwellTime; }
        }
        public string StarveModeOnSwitch
        {
            get { return m_starveModeOnSwitch; }
        }
        public int AlarmQueueLength
        {
            get { return m_alarmQueueLength; }
        }
    }
}
