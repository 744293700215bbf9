/*
 * Forwards a component lookup query to a troubleshooting service resolved from the service
 * factory, returning its results, null when none resolves, and logging failures before rethrowing
 * them.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Business.Services.Common.Troubleshooting.ComponentLookup;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

#endregion

namespace Syravex.VideoSolutions.ControlCenter.Core
{
public class TroubleshootingManager
{
	private readonly IExtendedLog m_logger;

	public TroubleshootingManager()
	{
		m_logger = GlobalLogManager.GetClassLogger();
	}

	public List<ResultSet> LookupComponents(string query, QueryType queryType)
	{
		// Stays null when the factory returns no ITroubleshooting service, so callers must handle
		// null.
		List<ResultSet> result = null;
		try
		{
			var nextivaService = ServiceFactory
			                     	.GetService(typeof (ITroubleshooting), "BusinessLogicService",
			                     	            NextivaSDKConnector.NextivaSite) as ITroubleshooting;

			if (nextivaService != null)
				result = nextivaService.LookupComponents(query, queryType);
		}
		catch (Exception ex)
		{
			m_logger.Error(string.Format("LookupComponents({0}) threw exception:", query), ex);
			// The bare throw keeps the original stack trace after the query has been logged.
			throw;
		}
		return result;
	}
}
}
