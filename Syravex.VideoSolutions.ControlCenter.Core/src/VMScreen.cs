using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.Remoting;
using System.Windows.Forms;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.Enterprise.Presentation.WPF.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.Video.Data;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Used internally to store information about the physical monitors in the VM screen, as well as
    /// the layouts that this screen supports.
    /// </summary>
    public class VMScreen
    {
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        private int m_id;
        private string m_screenName;
        private string m_videoOutputServiceGUID;
        private int m_outputNumber;
        private string m_deviceName;
        //    List of the VMLayouts that this physical screen supports
        private List<VMLayout> m_supportedLayouts = new List<VMLayout>();
        //    List of the VMLayouts the admin user has configured as for this physical screen
        private Dictionary<String, VMLayout> m_configuredLayouts = new Dictionary<String, VMLayout>();
        //    Current layout for this screen
        private VMLayout m_currentLayout;
        //    Default layout for this screen
        private VMLayout m_defaultLayout;
        //    Max number of tiles founder among the list of supported layouts.  This will correspond to
        //    the size of the GUI we will create
        private int m_maxNumberOfTiles;
        //    Max number of tiles founder among the list of configured supported layouts.  This will correspond to
        //    the size of the GUI we will create
        private int m_maxConfiguredNumberOfTiles;
        //    Width of the largest layout supported
        private int m_maxWidth;
        //    Height of the largest layout supported
        private int m_maxHeight;
        //    Width of the largest layout configured
        private int m_maxConfiguredWidth;
        //    Height of the largest layout configured
        private int m_maxConfiguredHeight;
        //    Position of the monitors in the screen grid
        private int[, ] m_ranks;
        //    List of the ranks that lie within the configured screen boundary
        private ArrayList m_rankVisibility = new ArrayList();
        //    Location of all the monitors in the screen
        private Dictionary<int, VMMonitor> m_monitors = new Dictionary<int, VMMonitor>();
        //    Map to tell us the configuration value for a given rank
        private Dictionary<int, int> m_monitorRanks = new Dictionary<int, int>();

        /// <summary>
        /// Constructor for the VMScreen class
        /// </summary>
        public VMScreen(PropertyBag screenBag)
        {
            if (screenBag != null)
            {
                try
                {
                    if (screenBag.ContainsKey("VideoOutputServiceGUID"))
                    {
                        // The GUID is upper-cased once here so comparisons against it are
                        // case-insensitive; missing it leaves the screen with no layouts at all.
                        m_videoOutputServiceGUID = ((string)screenBag["VideoOutputServiceGUID"]).ToUpperInvariant();
                    }
                    else
                    {
                        m_logger.Error("VMScreen constructor: did not get a video output GUID");
                        return;
                    }
                    //    the supported layouts are required, build the VMLayout objects to represent it
                    if (screenBag.ContainsKey("SupportedLayouts"))
                    {
                        List<SupportedLayout> supportedLayouts =
                            (List<SupportedLayout>) screenBag["SupportedLayouts"];
                        // Every supported layout widens the maximum grid, whether or not it is
                        // configured, so the GUI is sized for the largest possible layout.
                        foreach (SupportedLayout sl in supportedLayouts)
                        {
                            VMLayout vmLayout = new VMLayout(sl.Layout);
                            AdjustMaxNumberOfTiles(vmLayout.Width, vmLayout.Height);
                            m_supportedLayouts.Add(vmLayout);
                        }
                    }
                    else
                    {
                        m_logger.Error("VMScreen constructor: did not get supported layouts");
                        // Returning here leaves m_ranks null and the default layout unset, so
                        // CurrentLayout yields null for this screen.
                        return;
                    }
                    //    now that we have all the existing layouts, find the location of the rank
                    //    - we use this method instead of populating the m_ranks member since we want
                    //    the layouts to know about the monitor position
                    m_ranks = ScreenLayoutGrid.MonitorPosition;
                    // Supported layouts are built before m_ranks is known, so their ranks are
                    // filled in afterwards; configured and default layouts get them at
                    // construction.
                    foreach (VMLayout layout in m_supportedLayouts)
                    {
                        layout.SetRank(m_ranks); // setting the ranks here helps with finding out missing ranks in a configured layout
                    }
                    //    the configured layouts are optional
                    if (screenBag.ContainsKey("SupportedLayouts"))
                    {
                        List<SupportedLayout> supportedLayouts =
                            (List<SupportedLayout>)screenBag["SupportedLayouts"];
                        foreach (SupportedLayout sl in supportedLayouts)
                        {
                            if (sl.ConfiguredToBeUsed)
                            {
                                VMLayout vmLayout = new VMLayout(sl.Layout, m_ranks);
                                AdjustConfiguredNumberOfTiles(vmLayout.Width, vmLayout.Height);
                                // Two configured layouts with the same width and height share a
                                // name, and Add throws on the duplicate, which the catch below
                                // turns into a logged error with visibility left uncalculated.
                                m_configuredLayouts.Add(vmLayout.LayoutName, vmLayout);
                            }
                        }
                    }
                    //    now must initialize the default layout
                    if (screenBag.ContainsKey("DefaultLayout"))
                    {
                        LayoutType layoutType =
                            (LayoutType)screenBag["DefaultLayout"];
                        m_defaultLayout = new VMLayout(layoutType, m_ranks);
                    }
                    else
                    {
                        m_logger.Error("VMScreen constructor: did not get default layout");
                        return;
                    }
                    // Must run after both supported and configured maxima are set, since it walks
                    // the supported grid and filters by the configured one.
                    CalculateRankVisibility();
                }
                catch (Exception e)
                {
                    // Any failure, such as a wrong type in the bag, is logged and leaves a partly
                    // built screen rather than throwing to the caller.
                    m_logger.Error("VMScreen constructor: problem building VMScreen", e);
                }
            }
        }

        /// <summary>
        /// Returns the database id of the screen
        /// </summary>
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Returns the name of the screen
        /// </summary>
        public string ScreenName
        {
            get { return m_screenName; }
            set { m_screenName = value; }
        }

        /// <summary>
        /// Returns the GUID of the video output in the virtual matrix
        /// </summary>
        public string VideoOutputId
        {
            // Returns null-reference failure if the constructor never received a GUID.
            get { return m_videoOutputServiceGUID.ToUpperInvariant(); }
        }

        /// <summary>
        /// Gets or sets the internal output number used for control 
        /// of physical VCR functions
        /// </summary>
        public int OutputNumber
        {
            get { return m_outputNumber; }
            set { m_outputNumber = value; }
        }

        /// <summary>
        /// Gets or sets the name of the device used for control 
        /// of physical VCR functions
        /// </summary>
        public string DeviceName
        {
            get { return m_deviceName; }
            set { m_deviceName = value; }
        }

        /// <summary>
        /// Return the list of the supported layouts
        /// </summary>
        public List<VMLayout> SupportedLayouts
        {
            get { return m_supportedLayouts; }
        }

        /// <summary>
        /// Return the list of the configured layouts
        /// </summary>
        public Dictionary<String, VMLayout> ConfiguredLayouts
        {
            get { return m_configuredLayouts; }
        }

        /// <summary>
        /// Return the maximum number of tiles found among the supported layouts
        /// </summary>
        public int MaxNumberOfTiles
        {
            get { return m_maxNumberOfTiles; }
        }

        /// <summary>
        /// Return the maximum width found among the supported layouts
        /// </summary>
        public int MaxWidth
        {
            get { return m_maxWidth; }
        }

        /// <summary>
        /// Return the maximum height found among the supported layouts
        /// </summary>
        public int MaxHeight
        {
            get { return m_maxHeight; }
        }

        /// <summary>
        /// Return the maximum width found among the configured layouts
        /// </summary>
        public int MaxConfiguredWidth
        {
            get { return m_maxConfiguredWidth; }
        }

        /// <summary>
        /// Return the maximum height found among the configured layouts
        /// </summary>
        public int MaxConfiguredHeight
        {
            get { return m_maxConfiguredHeight; }
        }

        /// <summary>
        /// Gets or sets the current layout of the screen
        /// Default layout will be used if current is null
        /// </summary>
        public VMLayout CurrentLayout
        {
            get
            {
                // A null current layout falls back to the default, so setting CurrentLayout to
                // null restores the default.
                if (m_currentLayout != null)
                {
                    return m_currentLayout;
                }
                else
                {
                    return m_defaultLayout;
                }
            }
            set { m_currentLayout = value; }
        }

        /// <summary>
        /// Gets or sets the default layout of the screen
        /// </summary>
        public VMLayout DefaultLayout
        {
            get { return m_defaultLayout; }
            set { m_defaultLayout = value; }
        }

        /// <summary>
        /// Return all the monitors of this screen
        /// </summary>
        public Dictionary<int, VMMonitor> AllMonitors
        {
            get { return m_monitors; }
        }

        /// <summary>
        /// Return the monitor with the given rank
        /// </summary>
        public VMMonitor MonitorByRank(int rank)
        {
            // Rank maps to a monitor id first, then the id to the monitor; either lookup missing
            // gives null.
            if (m_monitorRanks.ContainsKey(rank))
            {
                return MonitorByID(m_monitorRanks[rank]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Return the monitor with the given ID
        /// </summary>
        public VMMonitor MonitorByID(int dbId)
        {
            if (m_monitors.ContainsKey(dbId))
            {
                return m_monitors[dbId];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Return the monitors ranks
        /// </summary>
        public int[, ] MonitorRanks
        {
            get { return m_ranks; }
        }

        /// <summary>
        /// Return the rank visibility
        /// </summary>
        public ArrayList RankVisibility
        {
            get { return m_rankVisibility; }
        }

        /// <summary>
        /// Adds a monitor with the given node id and rank
        /// </summary>
        public void AddMonitor(int monitorId, int rank)
        {
            // The first registration wins for both the id and the rank; a repeated id or rank is
            // silently ignored rather than replaced.
            if (!m_monitors.ContainsKey(monitorId))
            {
                m_monitors.Add(monitorId, new VMMonitor(rank));
            }
            if (!m_monitorRanks.ContainsKey(rank))
            {
                m_monitorRanks.Add(rank, monitorId);
            }
        }

        /// <summary>
        /// Adds a new configured layout and return list of virtual monitors that are affected due to this re-configuration
        /// </summary>
        public ArrayList AddConfiguredLayout(VMLayout layout)
        {
            ArrayList affectedMonitors = new ArrayList();
            // The list is always empty here, so the layout is always added; a layout whose name is
            // already configured makes Add throw.
            if (affectedMonitors.Count == 0)
            {
                // monitors may not be displaced by adding this layout
                AdjustConfiguredNumberOfTiles(layout.Width, layout.Height);
                m_configuredLayouts.Add(layout.LayoutName, layout);
                CalculateRankVisibility();
            }
            return affectedMonitors;
        }

        /// <summary>
        /// Removes a configured layout and return list of entities that are affected due to this re-configuration
        /// </summary>
        public List<VMMonitor> RemoveConfiguredLayout(VMLayout layout)
        {
            List<VMMonitor> affectedMonitors = null;
            // The guard counts supported layouts, not configured ones, so with one supported
            // layout nothing is removed and an empty list is returned.
            if (m_supportedLayouts.Count == 1)
            {
                // cannot remove all the layouts
                affectedMonitors = new List<VMMonitor>();
            }
            else
            {
                affectedMonitors = new List<VMMonitor>();
                if (affectedMonitors.Count == 0)
                {
                    // monitors may not be displaced by removing this layout
                    m_configuredLayouts.Remove(layout.LayoutName);
                    // Maxima are reset and rebuilt from the remaining layouts because a running
                    // maximum cannot shrink on its own; with none left they stay zero and no rank
                    // is visible.
                    m_maxConfiguredWidth = 0;
                    m_maxConfiguredHeight = 0;
                    m_maxConfiguredNumberOfTiles = 0;
                    foreach (VMLayout configLayout in m_configuredLayouts.Values)
                    {
                        AdjustConfiguredNumberOfTiles(configLayout.Width, configLayout.Height);
                    }
                    CalculateRankVisibility();
                }
            }
            return affectedMonitors;
        }

        /// <summary>
        /// Returns true if the given video output ID is present among this screen monitors
        /// </summary>
        public bool HasMonitor(string vmId)
        {
            bool retVal = false;
            foreach (VMMonitor monitor in m_monitors.Values)
            {
                // Plain string equality, so the case of vmId must match what was stored in VMID.
                if (monitor.VMID == vmId)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Internal method to record the largest layout that the virtual matrix supports
        /// </summary>
        private void AdjustMaxNumberOfTiles(int width, int height)
        {
            // Only a strictly larger tile count replaces the maximum; for 4 x 2 then 2 x 4 the
            // first, 4 x 2, is kept.
            if (m_maxNumberOfTiles < width * height)
            {
                // this is a larger screen configuration
                m_maxWidth = width;
                m_maxHeight = height;
                m_maxNumberOfTiles = width * height;
            }
        }

        /// <summary>
        /// Internal method to record the largest layout that the administrator has configured
        /// </summary>
        private void AdjustConfiguredNumberOfTiles(int width, int height)
        {
            if (m_maxConfiguredNumberOfTiles < width * height)
            {
                // this is a larger screen configuration
                m_maxConfiguredWidth = width;
                m_maxConfiguredHeight = height;
                m_maxConfiguredNumberOfTiles = width * height;
            }
        }

        /// <summary>
        /// Internal method to gather the list of ranks that lie within the configured screen boundary
        /// </summary>
        private void CalculateRankVisibility()
        {
            m_rankVisibility.Clear();
            // Walks the full supported grid row by row; with a configured maximum of 2 x 2 inside
            // a 4 x 3 grid, four ranks are visible.
            for (int y = 0; y < m_maxHeight; ++y)
            {
                for (int x = 0; x < m_maxWidth; ++x)
                {
                    if (x < m_maxConfiguredWidth && y < m_maxConfiguredHeight)
                    {
                        // this location is within configured screen boundary
                        m_rankVisibility.Add(m_ranks[x, y]);
                    }
                }
            }
        }
    }
}
