/*
 * Exposes profile objects either as a whole Guid-keyed dictionary or one at a time by a device
 * Guid passed as a string.
 */
using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Business.Services.Common
{
	public interface IBusinessLogicProfileObjectCache
	{
		Dictionary<Guid, ProfileObject> GetProfileObjectCache(bool forceRefresh);
		ProfileObject GetProfileObject(string deviceGuidStr);
	}
}
