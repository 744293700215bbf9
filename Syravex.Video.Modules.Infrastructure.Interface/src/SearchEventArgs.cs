/*
 * Carries search requests in one of two forms: one filter for a set of sites, or a dictionary from
 * site arrays to filters. Each constructor fills only its own form, so the other properties stay
 * null or default.
 */
using System;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class SearchEventArgs<T> : EventArgs
    {
        string[] m_Sites;
        T m_Filter;
        /// <summary>
        /// string[] keys compare by reference, so a lookup succeeds only with the same array
        /// instance used as the key.
        /// </summary>
        Dictionary<string[], T> m_Filters;

		public SearchEventArgs(string[] sites,T filter)
        {
            m_Sites = sites;
            m_Filter = filter;
        }

        public SearchEventArgs(Dictionary<string[], T> filters)
        {
            m_Filters = filters;
        }


        public T Filter
        {
            get
            {
                return m_Filter;
            }
        }

        public string[] Sites
        {
            get
            {
                return m_Sites;
            }
        }
        public IDictionary<string[], T> Filters
        {
            get
            {
                return m_Filters;
            }
        }
        
    }
}
