/*
 * Builds a business investigation filter from a review filter. The empty filter comes from the
 * investigation manager supplied to the constructor. Criteria are added only for values that are
 * set: a time range, owner user names, description keywords, titles and a root-only flag. Sorting
 * by timestamp is always requested in descending order.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

using Business = Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    class InvestigationFilterTranslator : EntityMapperTranslator<IReviewInvestigationFilter, Business.IInvestigationFilter> 
    {
        #region Constructors

        /// <summary>
        /// The manager must be set before BusinessToService runs, because every filter is created
        /// through it.
        /// </summary>
        public InvestigationFilterTranslator(Business.IInvestigationManager manager)
        {
            m_InvestigationManager = manager;
        }

        #endregion

        #region Public Methods

        protected override Business.IInvestigationFilter BusinessToService(IEntityTranslatorService service, IReviewInvestigationFilter value)
        {
            // The cast to the concrete ReviewInvestigationFilter is needed to reach the dates,
            // lists and root flag. MaximumNumberOfReturnedObjects is read through the interface.
            ReviewInvestigationFilter reviewInvestigationFilter = value as ReviewInvestigationFilter;

            Business.IInvestigationFilter filter = m_InvestigationManager.NewInvestigationFilter();

            filter.MaximumNumberOfReturnedObjects = value.MaximumNumberOfReturnedObjects;

            // MinValue and MaxValue mark an open bound. The time filter is added only when both
            // bounds are set, so a StartDate with EndDate left at MaxValue adds no time filter at
            // all.
            if (reviewInvestigationFilter.StartDate != DateTime.MinValue && reviewInvestigationFilter.EndDate != DateTime.MaxValue)
            {
                filter.AddTimestampToFiltering(reviewInvestigationFilter.StartDate, reviewInvestigationFilter.EndDate);
            }

            filter.AddTimestampToSorting(Business.SortingDirections.Descending); // Investigations are always to be returned in revers-chronological order

            // Each non-empty user name adds its own owner criterion, matched as a prefix. Null or
            // empty entries are skipped.
            foreach (string user in reviewInvestigationFilter.Users)
            {
                if (string.IsNullOrEmpty(user)== false)
                    filter.AddOwnerUserNameToFiltering(user, Business.FilterStringSearchType.StartsWith);
            }

            // Keywords are passed to the description criterion without a search type, unlike users
            // and titles, which ask for StartsWith.
            foreach (string keyword in reviewInvestigationFilter.Keyword)
            {
                if (string.IsNullOrEmpty(keyword) == false)
                    filter.AddDescriptionTextToFiltering(keyword);
            }

            foreach (string name in reviewInvestigationFilter.Title)
            {
                if (string.IsNullOrEmpty(name) == false)
                    filter.AddNameTextToFiltering(name, Business.FilterStringSearchType.StartsWith);
            }

            // Root filtering is added only when the flag is true. No criterion is added when it is
            // false.
            if (reviewInvestigationFilter.RootFiltering)
                filter.AddIsRootToFiltering();

            return filter;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Creates every filter this translator returns and is set once, in the constructor.
        /// </summary>
        private Business.IInvestigationManager m_InvestigationManager;

        #endregion
    }
}
