/*
 * Looks up a site's monitors. Every query fetches the full monitor list from the monitor service,
 * narrows it in memory, and wraps each record in a Monitor that keeps a reference to this manager.
 * GetMonitors runs the list through a MonitorFilter, which can keep only matching names and
 * resource IDs, sort by name and cap the count. The single-monitor lookups return the first match
 * or null. Nothing is cached, so each call makes one service round trip and sees the current list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The monitors of a site, read from the site's monitor service and filtered here.
    /// </summary>
    [SDKCreatable]
    [Guid("C4752D2F-BCE9-4994-963F-4ECDD3C5B809")]
    internal class MonitorManager : ManagerSkeleton, IMonitorManager
    {
        /// <summary>
        /// Service name handed to Call on every request this manager makes.
        /// </summary>
        internal const string ServiceName = "MonitorManager";

        /// <inheritdoc/>
        public IMonitorFilter NewMonitorFilter()
        {
            return new MonitorFilter();
        }

        /// <inheritdoc/>
        public DataObjectCollection GetMonitors(IMonitorFilter filter)
        {
            // The whole list is fetched each time; filtering happens here in the client, not in
            // the service.
            IEnumerable<MonitorDC> monitors = GetAll();
            // A filter from another IMonitorFilter implementation, or null, is ignored, and every
            // monitor is returned in service order.
            MonitorFilter monitorFilter = filter as MonitorFilter;
            if (monitorFilter != null)
            {
                monitors = monitorFilter.Apply(monitors);
            }
            // Each record is wrapped with this manager so the Monitor can later reach the site for
            // its identifier.
            DataObjectCollection result = new DataObjectCollection();
            foreach (MonitorDC monitor in monitors)
            {
                result.Add(new Monitor(this, monitor));
            }
            return result;
        }

        /// <inheritdoc/>
        public IMonitor GetMonitorByResourceID(string resourceID)
        {
            // Resource IDs are the numeric monitor ID as invariant-culture text, so "7" matches ID
            // 7 but "07" or " 7" does not.
            return Find(m => m.MonitorID.ToString(CultureInfo.InvariantCulture) == resourceID);
        }

        /// <inheritdoc/>
        public IMonitor GetMonitorByName(string name)
        {
            // Exact, case-sensitive name comparison; when several monitors share a name, the first
            // one in service order wins.
            return Find(m => m.Name == name);
        }

        /// <inheritdoc/>
        public IMonitor GetMonitorByIntelliStreamNumber(int number)
        {
            return Find(m => m.IntelliStreamNumber == number);
        }

        private List<MonitorDC> GetAll()
        {
            // A null reply from the service becomes an empty list, so GetMonitors and Find can
            // enumerate without a null check.
            return Call<IMonitorManagerService, List<MonitorDC>>(ServiceName, s => s.GetMonitors()) ?? new List<MonitorDC>();
        }

        private IMonitor Find(Func<MonitorDC, bool> _match)
        {
            // Returns null rather than throwing when nothing matches.
            MonitorDC monitor = GetAll().FirstOrDefault(_match);
            return monitor == null ? null : new Monitor(this, monitor);
        }
    }

    /// <summary>
    /// Which monitors <see cref="MonitorManager.GetMonitors"/> returns, and in which order.
    /// </summary>
    internal class MonitorFilter : IMonitorFilter
    {
        /// <summary>
        /// Name patterns paired with their search type; a monitor passes when it matches any of
        /// them, and an empty list means no name restriction.
        /// </summary>
        private readonly List<KeyValuePair<string, FilterStringSearchType>> m_Names = new List<KeyValuePair<string, FilterStringSearchType>>();
        private readonly List<string> m_ResourceIDs = new List<string>();
        /// <summary>
        /// Null means no sorting; a later call to AddMonitorNameToSorting replaces the earlier
        /// direction rather than adding a second sort key.
        /// </summary>
        private SortingDirections? m_NameSorting;

        /// <summary>
        /// Zero or a negative value returns all matches (see Apply).
        /// </summary>
        public int MaximumNumberOfReturnedObjects { get; set; }

        public void AddMonitorNameToFiltering(string name, FilterStringSearchType searchType)
        {
            m_Names.Add(new KeyValuePair<string, FilterStringSearchType>(name, searchType));
        }

        public void AddMonitorResourceIDToFiltering(string resourceID)
        {
            m_ResourceIDs.Add(resourceID);
        }

        public void AddMonitorNameToSorting(SortingDirections direction)
        {
            m_NameSorting = direction;
        }

        internal IEnumerable<MonitorDC> Apply(IEnumerable<MonitorDC> _monitors)
        {
            // Conditions are ANDed across the two lists but ORed within each list: with names {A,
            // B} and IDs {3}, a monitor passes only if its name matches A or B and its ID is 3.
            // Each name pattern is tested with CameraFilter.Matches.
            IEnumerable<MonitorDC> result = _monitors.Where(m =>
                (m_Names.Count == 0 || m_Names.Any(n => CameraFilter.Matches(m.Name, n.Key, n.Value)))
                && (m_ResourceIDs.Count == 0 || m_ResourceIDs.Contains(m.MonitorID.ToString(CultureInfo.InvariantCulture))));
            if (m_NameSorting == SortingDirections.Ascending)
            {
                // Culture-aware, case-insensitive ordering; OrderBy is stable, so equal names keep
                // their service order.
                result = result.OrderBy(m => m.Name, StringComparer.CurrentCultureIgnoreCase);
            }
            else if (m_NameSorting == SortingDirections.Descending)
            {
                result = result.OrderByDescending(m => m.Name, StringComparer.CurrentCultureIgnoreCase);
            }
            // The cap applies after sorting: with a cap of 2 and a descending sort, the two
            // alphabetically last names are returned.
            return MaximumNumberOfReturnedObjects > 0 ? result.Take(MaximumNumberOfReturnedObjects) : result;
        }
    }

    /// <summary>
    /// A monitor of a site.
    /// </summary>
    internal class Monitor : IMonitor
    {
        private readonly ManagerSkeleton m_Manager;
        private readonly MonitorDC m_Data;

        public Monitor(ManagerSkeleton _manager, MonitorDC _data)
        {
            m_Manager = _manager;
            m_Data = _data;
        }

        public string Name
        {
            get { return m_Data.Name; }
        }

        public int IntelliStreamMonitorNumber
        {
            get { return m_Data.IntelliStreamNumber; }
        }

        public bool SupportsMultisite
        {
            get { return m_Data.SupportsMultisite; }
        }

        public string ResourceID
        {
            // Same invariant-culture form that GetMonitorByResourceID and MonitorFilter compare
            // against, so a ResourceID read here finds this monitor again.
            get { return m_Data.MonitorID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            // Built anew on each read from the manager's current site ID and this monitor's
            // resource ID.
            get { return new DataObjectIdentifier(m_Manager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_Manager.NextivaSite; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
