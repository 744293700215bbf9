/*
 * Adds the timeline view host's name to the inherited shared smart part name constants.
 */
namespace Syravex.Video.Modules.Timeline.Constants
{
  public class SmartPartsNames : Infrastructure.Interface.Constants.SmartPartsNames
  {
    public const string TimelineViewHost = "TimelineViewHost";
  }
}
