/*
 * Builds the recording area's list of navigation links and passes link clicks on to subscribers.
 * The constructor creates the recorder-group and ESM managers, subscribes to the services
 * manager's ESM cache updates, and reads whether an ESM exists. ESM links are added at
 * construction only when an ESM is already present. If one appears later, the update handler
 * appends them once and raises NavLinkUpdatedEvent. m_hasESM is the shared flag that keeps the ESM
 * links from being added twice.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Summary description for RecordingManager.
	/// </summary>
	public class RecordingManager
	{
		/// <summary>
		/// Raised through OnNavigationLinkClicked with the clicked node's type and name.
		/// </summary>
		public delegate void NavLinkSelectedEventHandler(TreeNodeType nodeType, string strNodeName);
		/// <summary>
		/// Raised once, when ESM links are appended after construction, so listeners can rebuild
		/// from NavigationLinks.
		/// </summary>
		public delegate void NavLinkUpdatedEventHandler();

		RecorderGroupsManager m_recorderGroupsManager;
		ESMManager m_ESMManager;
		ServicesManager m_servicesManager;

		// Navigation
		ArrayList m_NavigationLinks;

		// Is there an attached ESM?
		bool m_hasESM;

		public RecorderGroupsManager RecorderGroups
		{
			get { return m_recorderGroupsManager; }
		}

		public ESMManager EnterpriseStorage
		{
			get { return m_ESMManager; }
		}

		/// <summary>
		/// Returns the live list rather than a copy, so links appended later by the ESM handler
		/// show up to anyone holding it.
		/// </summary>
		public ArrayList NavigationLinks
		{
			get
			{
				return m_NavigationLinks;
			}
		}

		public ServicesManager ServicesManager
		{
			get { return m_servicesManager; }
		}


		/// <summary>
		/// The subscription is made before the ESM check, so an ESM that appears after construction
		/// still reaches ServicesManager_ESMCacheUpdatedEvent.
		/// </summary>
		public RecordingManager(ServicesManager serviceManager)
		{
			m_servicesManager = serviceManager;
			m_recorderGroupsManager = new RecorderGroupsManager();
			m_ESMManager = new ESMManager();
			m_NavigationLinks = new ArrayList();
							
			// Listen for late ESM loading
			m_servicesManager.ESMCacheUpdatedEvent +=new ServicesManager.ESMCacheUpdatedEventHandler(ServicesManager_ESMCacheUpdatedEvent);
			// This flag decides below whether the ESM links are added now, and the handler
			// compares against it later.
			m_hasESM = m_servicesManager.ESMExists();

			NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Recorders, TreeNodeType.RECORDER_GROUP, 2));
			NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.RecorderFailover2, TreeNodeType.RECORDER_FAILOVER, 5));
			NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.MediaDisks, TreeNodeType.ARCHIVE_VIDEO_DISKS, 3));

			// Hide ESM disks when no ESMs exist.
			if (m_hasESM)
			{
				NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.ESMVideoDisks, TreeNodeType.ESM_VIDEO_DISKS, 7));
				NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.ESMServers, TreeNodeType.ESM, 6));
			}

			// Locations is the last link at startup; ESM links that arrive later are appended
			// after it, so the order then differs from the startup order.
			NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Locations, TreeNodeType.RECORDER_LOCATION, 11));
		}


		/// <summary>
		/// Called when an updated agent list comes in.
		/// </summary>
		private void ServicesManager_ESMCacheUpdatedEvent()
		{
			Console.WriteLine("ServicesManager_ESMCacheUpdatedEvent: ESMExists: {0} - HasESM: {1}", m_servicesManager.ESMExists(), m_hasESM);
			// Acts only when the flag goes from false to true; the flag is never reset, so ESM
			// links are never removed.
			if (m_servicesManager.ESMExists() == true && m_hasESM == false)
			{
				// An ESM just became available! Tell them!
				NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.ESMVideoDisks, TreeNodeType.ESM_VIDEO_DISKS, 7));
				NavigationLinks.Add(new NavigationLink(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.ESMServers, TreeNodeType.ESM, 6));

				Console.WriteLine("ServicesManager_ESMCacheUpdatedEvent: Calling NavLinkUpdatedEvent");
				if (NavLinkUpdatedEvent != null)
					NavLinkUpdatedEvent();

				// Setting the flag after the links are added makes later cache updates skip this
				// block, which keeps the list from holding duplicates.
				m_hasESM = true;
			}
		}
		

		public event NavLinkSelectedEventHandler NavLinkSelectedEvent;
		public event NavLinkUpdatedEventHandler NavLinkUpdatedEvent;

		/// <summary>
		/// Forwards the click to NavLinkSelectedEvent and does nothing when there are no
		/// subscribers.
		/// </summary>
		public void OnNavigationLinkClicked(TreeNodeType nodeType, string strNodeName)
		{
			if ( NavLinkSelectedEvent != null )
			{ 
				NavLinkSelectedEvent(nodeType, strNodeName);
			}
		}
	}
}
