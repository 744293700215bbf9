using System;
using Syravex.VideoSolutions.Services.Common.DynamicEventInterface;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// The members of the helper that find the event service of a site.
	/// </summary>
	public static partial class EventInterfaceHelper
	{
		/// <summary>
		/// The id of the event service of a site.
		/// </summary>
		private const string EventServiceId = "EventService";

		/// <summary>
		/// Returns an implementation of the event interface T whose calls are published to the
		/// site's event service, with <paramref name="provider"/> as their sender.
		/// </summary>
		public static T ImplementEventInterface<T>(Site site, string provider)
		{
			return (T)ImplementEventInterface(EventServiceId, typeof(T), site, provider);
		}

		/// <summary>
		/// Returns an implementation of an event interface whose calls are published to the given
		/// event service of the site, with <paramref name="provider"/> as their sender.
		/// </summary>
		public static object ImplementEventInterface(string serviceId, Type eventInterface, Site site, string provider)
		{
			EventTopics.CheckEventInterface(eventInterface);
			IPublisher publisher = ServiceFactory.GetService(typeof(IPublisher), serviceId, site) as IPublisher;
			if (publisher == null)
				throw new InvalidOperationException("The event service '" + serviceId + "' cannot be reached.");
			return ImplementEventInterface(eventInterface, publisher, provider);
		}

		/// <summary>
		/// Subscribes, with the site's event service, every method of the event interfaces the
		/// subscriber implements, except those marked <see cref="NoSubscriptionAttribute"/>.
		/// </summary>
		/// <returns>The token standing for all the subscriptions made.</returns>
		public static SubscriptionToken Subscribe(object subscriber, Site site)
		{
			ISubscriptionManager manager = ServiceFactory.GetService(typeof(ISubscriptionManager), EventServiceId, site) as ISubscriptionManager;
			if (manager == null)
				throw new InvalidOperationException("The event service '" + EventServiceId + "' cannot be reached.");
			return Subscribe(subscriber, manager);
		}
	}
}
