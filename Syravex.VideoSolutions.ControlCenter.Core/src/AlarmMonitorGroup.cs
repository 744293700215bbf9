/*
 * Pairs an alarm monitor group id with a name, and ToString returns that name for display.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class AlarmMonitorGroup
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
