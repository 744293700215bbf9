/*
 * Keeps the adaptor data for the control center in named trees and passes adaptor property reads
 * and writes to a shared AdaptorsControlManager. The constructor creates empty ADAPTORS and
 * BROWSER trees through the Subject base class. Initialize then fills only the ADAPTORS tree and
 * raises DataInitialized. GetSystemVsipPort reads one property from a fixed adaptor id and falls
 * back to 0.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
	using System;
	using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
	using Syravex.VideoSolutions.ControlCenter.Shared;

	using Adaptors.Services.Vsip.Common;

	public class AdaptorManager : Subject
	{
		public delegate void DataInitializedEventHandler(object sender, EventArgs e);
		public event DataInitializedEventHandler DataInitialized;

        public static string ADAPTORS = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Adaptors;
        public static string VSIP = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.VSIP;
        public static string BROWSER = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Browser;
        public static string EXPLORER = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Explorer;

		private AdaptorsControlManager m_adaptorControlManager;


		#region "Constructor"
		/// <summary>
		/// The base Subject field initializers run before this body, so CreateTree can use its tree
		/// and selection lists. A second CreateTree with the same name would throw
		/// ElementAlreadyExistsException.
		/// </summary>
		public AdaptorManager()
		{
			m_adaptorControlManager = AdaptorsControlManager.GetInstance();
            CreateTree(ADAPTORS);
		    CreateTree(BROWSER);
		}
		#endregion

		#region "Initialize trees and data"
		public void Initialize()
		{
		    LoadTree(ADAPTORS);
            // LoadTree reports its own failures instead of rethrowing, so DataInitialized is
            // raised even when loading the adaptors failed. Handlers receive null instead of an
            // EventArgs instance.
            if (DataInitialized != null)
            {
                DataInitialized(this, null);
            }
		}
		#endregion

		#region "Helper Methods"
		public Collections.PropertyBag GetPropertyBag(string guid)
		{
			return m_adaptorControlManager.GetAdaptorProperty(guid);
		}

		public bool SetPropertyBag(string guid, Collections.PropertyBag bag)
		{
			return m_adaptorControlManager.SetAdaptorProperty(guid, bag);
		}

		private void LoadTree(string treeName)
		{
			DataNode tree = GetTree(treeName);
			// String equality compares values, so any tree name other than ADAPTORS is ignored
			// here. BROWSER, for example, is created but never loaded.
			if(treeName == ADAPTORS)
			{
				try
				{
					m_adaptorControlManager.GetAdaptors(tree);
				}
				catch(Exception exp)
				{
					UIExceptionManager.PublishNow(this, exp);
				}
			}
		}

		public int GetSystemVsipPort()
		{
			// The result is 0 when the bag is null, when the key is absent, or when any exception
			// is thrown, including a failed cast of a stored value that is not an int.
			int port = 0;
			try
			{
				Collections.PropertyBag bag = m_adaptorControlManager.GetAdaptorProperty(VsipServiceUniqueId.MainVsipServiceGenerator);
				if (bag != null && bag.ContainsKey(Property.PropertyDefConst.DiscoveryPort))
				{
					port = (int)bag[Property.PropertyDefConst.DiscoveryPort];
				}
			}
			catch
			{}
			return port;
		}
		#endregion
	}
}
