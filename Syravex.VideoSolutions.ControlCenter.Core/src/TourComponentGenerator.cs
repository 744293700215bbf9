using System;
using System.Diagnostics;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// this class holds information on a security tour object and implements
	/// the ISecurityComponent interface
	/// </summary>
    internal class TourComponent : ISecurityComponent
    {
        private DataNode m_tour;

        public TourComponent(DataNode tour)
        {
            m_tour = tour;
        }

        #region ISecurityComponent Members

        /// <summary>
        /// Groups return an empty Id, so only individual tours carry an identity for permissions.
        /// </summary>
        public string Id
        {
            get
            {
                if (m_tour.IsGroup == false)
                {
                    return m_tour.NodeID;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Name
        {
            get { return m_tour.NodeName; }
        }

        public object Component
        {
            get { return m_tour; }
        }

        #endregion
    }

	/// <summary>
	/// A security component generator for the Tour component
	/// </summary>
	public class TourComponentGenerator : ISecurityComponentsGenerator
	{
        // logger for this class
        static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		private VirtualMatrixManager m_intelliStreamManager;
		
		/// <summary>
		/// Creates an instance of the <see cref="TourComponentGenerator"/>.
		/// </summary>
		/// <param name="manager">The IntelliStream manager being used.</param>
		public TourComponentGenerator(VirtualMatrixManager manager)
		{
			m_intelliStreamManager = manager;
		}

		/// <summary>
		/// Generate all TourComponent nodes
		/// </summary>
		/// <returns>A flatten list of security components</returns>
		public Node<ISecurityComponent> GetComponents()
		{
			Node<ISecurityComponent> cmpTree = null;
			try
			{
				// A missing tree throws here and is published below, so the caller gets null.
				DataNode tourRoot = m_intelliStreamManager.GetTree(VirtualMatrixManager.TOURS);
				if (tourRoot.Count > 0)
				{
					DataNode tourTreeRoot = tourRoot;
					// tourTreeRoot is the same object as tourRoot, so this branch is never false.
					if (tourTreeRoot != null)
					{
						cmpTree = new Node<ISecurityComponent>(new TourComponent(tourTreeRoot));
						// An "all tours" group sits between the root and the real tours, so access
						// can be granted to every tour at once.
						Node<ISecurityComponent> child = new Node<ISecurityComponent>(new TourComponent(new DataNode()
							{
								IsGroup = true, NodeName = AssemblyStrings.UserInterface.AllToursNode
							}));
						cmpTree.Children.Add(child);

						// get the nodes
						AddNodes(child, tourTreeRoot.Childs, 0);
					}
					else
					{
						m_logger.Error("The Tours branch could not be found in the CAMERASEQUENCES tree. Empty tree returned.");
					}
				}
				else
				{
					m_logger.Debug("No tour defined when calling TourComponentGenerator.GetComponents (maybe IntelliStream Manager CAMERASEQUENCES tree is not loaded yet).");
				}
			}
			catch (Exception error)
			{
				UIExceptionManager.PublishNow(this, error);
			}
			// Null when no tour is defined, the tree is not loaded, or an exception was published.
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
					child = new Node<ISecurityComponent>(new TourComponent(dn));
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
