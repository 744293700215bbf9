using System;
using System.Diagnostics;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// A security component generator for the Salvo component
	/// </summary>
	public class SalvoComponentGenerator : ISecurityComponentsGenerator
	{
        // logger for this class
        static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		private VirtualMatrixManager m_intelliStreamManager;
		
		/// <summary>
		/// Creates an instance of the <see cref="SalvoComponentGenerator"/>.
		/// </summary>
		/// <param name="manager">The IntelliStream manager being used.</param>
		public SalvoComponentGenerator(VirtualMatrixManager manager)
		{
			m_intelliStreamManager = manager;
		}

		/// <summary>
		/// Generate all SalvoComponent nodes
		/// </summary>
		/// <returns>A flatten list of security components</returns>
		public Node<ISecurityComponent> GetComponents()
		{
			Node<ISecurityComponent> cmpTree = null;
			try
			{
				// get the default SALVO tree
				DataNode salvoRoot = m_intelliStreamManager.GetTree(VirtualMatrixManager.SALVO);
				// A missing tree throws here and is published below, so the caller gets null
				// rather than an exception.
				if (salvoRoot.Count > 0)
				{
					DataNode salvoTreeRoot = salvoRoot;

					// salvoTreeRoot is the same object as salvoRoot, so this branch is never false
					// and the error below is never logged.
					if (salvoTreeRoot != null)
					{
						cmpTree = new Node<ISecurityComponent>(new SalvoComponent(salvoTreeRoot));
						// The synthetic group node has no NodeID, so its Id is treated as a group
						// by the component wrapper.
						Node<ISecurityComponent> child = new Node<ISecurityComponent>(new SalvoComponent(new DataNode()
							{
								IsGroup = true, NodeName = AssemblyStrings.UserInterface.AllSalvosNode
							}));
						cmpTree.Children.Add(child);

						// get the nodes
						AddNodes(child, salvoTreeRoot.Childs, 0);
					}
					else
					{
						m_logger.Error("The Salvos branch could not be found in the SALVO tree. Empty tree returned.");
					}
				}
				else
				{
					m_logger.Debug("No salvo defined when calling SalvoComponentGenerator.GetComponents (maybe IntelliStream Manager SALVO tree is not loaded yet).");
				}
			}
			catch (Exception error)
			{
				UIExceptionManager.PublishNow(this, error);
			}
			// Null when the tree is empty or an exception was published; callers must handle a
			// null tree.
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
					child = new Node<ISecurityComponent>(new SalvoComponent(dn));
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
