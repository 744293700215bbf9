namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Temporary is zero, so a default-initialised subscription style is Temporary, not Permanent.
	/// </summary>
	[System.SerializableAttribute()]
	public enum SubscriptionStyle
	{

        /// <summary>
		/// Subscription will be valid until <see cref="Subscriber.Unsubscribe"/> is called.
		/// PersistOnDeliveryFailure flag in NotificationStyle will be considered if exists.
		/// </summary>
		Permanent = 1,

		/// <summary>
		/// Subscription will be valid until the first notification.
		/// PersistOnDeliveryFailure flag in NotificationStyle will be ignored.
		/// </summary>
		Temporary = 0,
	}
}
