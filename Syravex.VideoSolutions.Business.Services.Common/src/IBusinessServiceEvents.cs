#region using

using Syravex.VideoSolutions.Services.Common;

#endregion

namespace Syravex.VideoSolutions.Business.Services.Common
{
	/// <summary>
	/// Interface for linking BusinessService to WorkflowService.
	/// </summary>
	[EventInterface]
	public interface IBusinessServiceEvents
	{
		/// <summary>
		/// Triggers the topic with a given value.
		/// </summary>
		/// <param name="newVideoStandard">The new video standard.</param>
		[Topic(DisplayName = "Video Standard Change",
			   Description = "This event is triggered by the system whenever the video standard has changed.",
			   WorkflowEnabled = false)]
		void OnVideoStandardChange([TopicParam(Description = "The new video standard.")] string newVideoStandard);
	}
}
