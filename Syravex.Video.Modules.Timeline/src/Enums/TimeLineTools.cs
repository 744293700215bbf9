/*
 * Names the three timeline tools: position, marker and goto.
 */
namespace Syravex.Video.Modules.Timeline.Enums
{
    public enum TimeLineTools
    {
        Position,
        Marker,
        Goto
    }
}
