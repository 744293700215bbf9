/*
 * Callback that receives the AdviceToken of an acknowledged advice.
 */
namespace Syravex.VideoSolutions.Services.Common.Advice
{
	public delegate void AdviceAcknowledgedHandler(AdviceToken _adviceToken);
}
