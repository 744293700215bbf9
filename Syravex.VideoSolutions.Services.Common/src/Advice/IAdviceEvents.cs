using System.Linq;

namespace Syravex.VideoSolutions.Services.Common.Advice
{
	/// <summary>
	/// This is an idempotent interface, which is used to receive advice events from another process.
	/// </summary>
	[EventInterfaceAttribute()]
	public interface IAdviceEvents {

        /// <summary>
        /// Used by a publisher to notify an originator if a recipient acknowledges the processing.
        /// </summary>
        [TopicAttribute(IsSessionIndependent = true)]
        void RecipientAcknowledged(AdviceID _adviceID, AdviceRecipient _recipient);
	}
}
