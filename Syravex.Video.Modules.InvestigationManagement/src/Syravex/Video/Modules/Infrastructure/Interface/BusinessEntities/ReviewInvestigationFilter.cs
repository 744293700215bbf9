/*
 * Collects the criteria for an investigation search: a date range, lists of users, titles,
 * keywords and resource IDs, a result limit, and sort and root flags. The Add methods append to
 * the lists, and ClearFiltering resets most criteria at once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewInvestigationFilter : IReviewInvestigationFilter
    {
        /// <summary>
        /// Lists start empty; both dates start at default(DateTime), which is DateTime.MinValue,
        /// until they are set or ClearFiltering sets EndDate to MaxValue.
        /// </summary>
        public ReviewInvestigationFilter()
        {
            m_Users = new List<string>();
            m_Title = new List<string>();
            m_Keyword = new List<string>();
            m_ResourceIds = new List<string>();
        }

        private DateTime m_StartDate;
        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        
        private DateTime m_EndDate;
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        
        List<string> m_Users;
        /// <summary>
        /// Returns the live list, so items added here and through AddUserToFiltering end up in the
        /// same place; Title and Keyword behave alike.
        /// </summary>
        public IList<string> Users
        {
            get { return m_Users; }
        }

        List<string> m_Title;
        public IList<string> Title
        {
            get { return m_Title; }
        }

        
        List<string> m_Keyword;
        public IList<string> Keyword
        {
            get { return m_Keyword; }
        }

        List<string> m_ResourceIds;
       
        private int m_MaximumNumberOfReturnedObjects;
        public int MaximumNumberOfReturnedObjects
        {
            get { return m_MaximumNumberOfReturnedObjects; }
            set { m_MaximumNumberOfReturnedObjects = value; }
        }

        private bool m_SortByUsers;
        public bool SortByUsers
        {
            get { return m_SortByUsers; }
            set { m_SortByUsers = value; }
        }

        private bool m_RootFiltering;
        public bool RootFiltering
        {
            get { return m_RootFiltering; }
            set { m_RootFiltering = value; }
        }


        #region IReviewInvestigationFilter Members

        /// <summary>
        /// Only sets the flag; it is turned off through RootFiltering, since ClearFiltering leaves
        /// it as it is.
        /// </summary>
        public void AddRootToFiltering()
        {
            m_RootFiltering = true;
        }

        /// <summary>
        /// Appends without checking, so duplicate or null IDs are kept; the other Add methods below
        /// do the same for their lists.
        /// </summary>
        public void AddResourceIDToFiltering(string resourceID)
        {
            m_ResourceIds.Add(resourceID);
        }

        public void AddUserToFiltering(string user)
        {
            m_Users.Add(user);
        }

        public void AddKeywordsToFiltering(string keywords)
        {
            m_Keyword.Add(keywords);
        }

        public void AddTitleToFiltering(string investigationTitle)
        {
            m_Title.Add(investigationTitle);
        }

        /// <summary>
        /// Resets the limit to 0, empties all four lists and opens the date range to MinValue
        /// through MaxValue. RootFiltering and SortByUsers keep their values.
        /// </summary>
        public void ClearFiltering()
        {
            m_MaximumNumberOfReturnedObjects = 0;
            m_ResourceIds.Clear();
            m_Users.Clear();
            m_Title.Clear();
            m_Keyword.Clear();
            m_StartDate = DateTime.MinValue;
            m_EndDate = DateTime.MaxValue;
        }

        #endregion
    }
}
