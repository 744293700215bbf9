/*
 * Declares tour lookups on top of ITourServiceContract. Most take an IMultiSiteOperationContext
 * and return void, so their results do not come back from the call. Only the site-ID overload of
 * GetTourByResourceID and NewTourFilter return values directly.
 */
using System;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface ITourManagerService : ITourServiceContract
	{
		void GetTours(IMultiSiteOperationContext context, IReviewTourFilter filter);
		void GetAllTours( IMultiSiteOperationContext context );
		void GetTourByResourceID(IMultiSiteOperationContext context, String _tourResourceID);
		IReviewTour GetTourByResourceID(String siteID, String _tourResourceID);
		void GetTourByName(IMultiSiteOperationContext context, string _tourName);
		/// <summary>
		/// Filters made here are what GetTours and GetToursCount take.
		/// </summary>
		IReviewTourFilter NewTourFilter();
		void GetToursCount(IMultiSiteOperationContext context, IReviewTourFilter filter); 
	}
}
