/*
 * Delivery flags. Mask 7 selects the style, and bit 8 adds persistence on delivery failure.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	[System.SerializableAttribute()]
	[System.FlagsAttribute()]
	public enum NotificationStyle {

		Synchronous = 1,

		Asynchronous = 2,

		Polling = 4,

		NotificationStyleMask = (Synchronous | (Polling | Asynchronous)),

		PersistOnDeliveryFailure = 8,
	}
}
