using System;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// A security component generator for the Monitor component
	/// </summary>
	public class MonitorComponentGenerator : ISecurityComponentsGenerator
	{
        // logger for this class
        static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		private DeviceManager m_deviceManager;
		
		/// <summary>
		/// Creates an instance of the <see cref="MonitorComponentGenerator"/>.
		/// </summary>
		/// <param name="deviceManager"></param>
		public MonitorComponentGenerator(DeviceManager deviceManager)
		{
			m_deviceManager = deviceManager;
		}

		/// <summary>
		/// Generate all MonitorComponent nodes
		/// </summary>
		/// <returns>A flatten list of security components</returns>
		public Node<ISecurityComponent> GetComponents()
		{
			Node<ISecurityComponent> cmpTree = null;
			try
			{
				// get the entire LOGICAL tree
				DataNode logicalRoot = m_deviceManager.GetTree(DeviceManager.LOGICAL);
				// An empty LOGICAL tree means it is not loaded yet; null is returned rather than a
				// partial tree.
				if (logicalRoot.Count > 0)
				{
					// Only the device-specific "Monitors" branch is searched, so a group with that
					// name elsewhere is not matched.
					DataNode monitorTreeRoot = logicalRoot.FindNodeByName("Monitors", DataNode.FindOptions.DeviceSpecificOnly);

					if (monitorTreeRoot != null)
					{
						cmpTree = new Node<ISecurityComponent>(new MonitorComponent(monitorTreeRoot));
						// get the node childs
						AddNodes(cmpTree, monitorTreeRoot.Childs, 0);
					}
					else
					{
						// The whole tree is dumped into the log so a missing branch can be
						// diagnosed from the log alone.
						string tree = "<Tree>\n" + logicalRoot.ToString(true) + "</Tree>";

						m_logger.Error("The Monitors branch could not be found in the LOGICAL tree. Empty tree returned.\n" + tree);
					}
				}
				else
				{
					m_logger.Warn("Calling the MonitorComponentGenerator.GetComponents before the Device Manager LOGICAL tree is loaded. Empty tree returned.");
				}
			}
			catch (Exception error)
			{
				UIExceptionManager.PublishNow(this, error);
			}
			return cmpTree;
		}

		// helper function to add browse child nodes
		private void AddNodes(Node<ISecurityComponent> root, DataNode[] nodesToAdd, int level)
		{
			Node<ISecurityComponent> child;
			foreach (DataNode dn in nodesToAdd)
			{
				if (dn.DataNodeState != DataNode.StateType.Disabled)
				{
					if (dn.IsGroup || level > 0)
					{
						child = new Node<ISecurityComponent>(new MonitorComponent(dn));
						if (dn.IsGroup && dn.Childs.Length > 0)
						{
							AddNodes(child, dn.Childs, level + 1);
						}
						root.Children.Add(child);
					}
				}
			}
		}
	}
}
