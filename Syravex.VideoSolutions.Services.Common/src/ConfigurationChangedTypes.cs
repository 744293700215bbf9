using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Summary description for ConfigurationChangedTypes
	/// </summary>
	[Serializable]
	public enum ConfigurationChangedTypes
	{
		/// <summary>
		/// Media Gateway Configuration Changes
		/// </summary>
		MediaGateway,

		/// <summary>
		/// Global Remote site changes
		/// </summary>
		GlobalRemoteSites,

		/// <summary>
		/// The enum is serializable with implicit values, so inserting members renumbers later
		/// ones; RemoteUser is 3.
		/// </summary>
		Firewall,

		/// <summary>
		/// Remote user changes
		/// </summary>
		RemoteUser,

		/// <summary>
		/// Changes of the site's catalog of services (media gateways and their settings).
		/// </summary>
		Catalog
	}
}
