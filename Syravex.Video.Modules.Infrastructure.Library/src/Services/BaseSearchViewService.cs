using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// Base of the live and recorded search-form services (<see cref="ISearchViewService"/>). The
    /// injected WorkItem runs <see cref="Init()"/>, where the subclass shows its
    /// <see cref="SearchView"/> and hands it to <see cref="Init(SearchView)"/>. The modules that can
    /// be searched register their criteria views through <see cref="Add"/>; a search runs the
    /// chosen view over the checked sites, and the module reports the end through
    /// <see cref="NotifySearchCompleted"/>.
    /// </summary>
    public abstract class BaseSearchViewService : ISearchViewService
    {
        protected WorkItem m_WorkItem;
        protected SearchView m_View;
        private readonly Dictionary<string, IResourceSearchView> m_Resources = new Dictionary<string, IResourceSearchView>();
        private bool m_Initialized;

        /// <summary>
        /// The WorkItem the service is built in; setting it the first time runs
        /// <see cref="Init()"/>.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set
            {
                m_WorkItem = value;
                if (value != null && !m_Initialized)
                {
                    m_Initialized = true;
                    Init();
                }
            }
        }

        /// <summary>
        /// Creates the search view and shows it; runs once, when the WorkItem is injected.
        /// </summary>
        protected abstract void Init();

        /// <summary>
        /// Takes the search view and offers it the resource types registered so far.
        /// </summary>
        protected virtual void Init(SearchView view)
        {
            if (view == null)
                throw new ArgumentNullException("view");

            m_View = view;
            m_View.SearchRequested += delegate { SearchRequested(); };
            m_View.CancelRequested += delegate { CancelRequested(); };
            m_View.ClearRequested += delegate { ClearRequested(); };

            foreach (KeyValuePair<string, IResourceSearchView> resource in m_Resources)
                m_View.AddResource(resource.Key, resource.Value);
        }

        /// <summary>
        /// Runs the chosen resource view's search over the checked sites.
        /// </summary>
        protected virtual void SearchRequested()
        {
            IResourceSearchView resource = m_View.CurrentResource;
            if (resource == null)
            {
                m_View.SearchCompleted();
                return;
            }
            resource.Search(m_View.SelectedSites);
        }

        /// <summary>
        /// Cancels the running search of the chosen resource view.
        /// </summary>
        protected virtual void CancelRequested()
        {
            IResourceSearchView resource = m_View.CurrentResource;
            if (resource != null)
                resource.Cancel();
        }

        /// <summary>
        /// Clears the chosen resource view's criteria.
        /// </summary>
        protected virtual void ClearRequested()
        {
            IResourceSearchView resource = m_View.CurrentResource;
            if (resource != null)
                resource.Clear();
        }

        #region ISearchViewService

        /// <summary>
        /// Registers a resource type with its criteria view; a description already registered is
        /// kept.
        /// </summary>
        public void Add(string description, IResourceSearchView searchView)
        {
            if (description == null)
                throw new ArgumentNullException("description");
            if (searchView == null)
                throw new ArgumentNullException("searchView");

            if (m_Resources.ContainsKey(description))
                return;
            m_Resources.Add(description, searchView);
            if (m_View != null)
                m_View.AddResource(description, searchView);
        }

        /// <summary>
        /// The module's search ended (results in, cancelled or failed).
        /// </summary>
        public void NotifySearchCompleted()
        {
            if (m_View != null)
                m_View.SearchCompleted();
        }

        /// <summary>
        /// Chooses the resource type by its description.
        /// </summary>
        public void SetResourceType(string description)
        {
            if (m_View != null)
                m_View.SetResourceType(description);
        }

        #endregion
    }
}
