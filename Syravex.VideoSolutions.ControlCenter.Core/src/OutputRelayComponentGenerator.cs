/*
 * Builds a security-component tree of output relays from the device manager's PHYSICAL tree.
 * GetComponents wraps the tree's top node as the root and places a single extra group node, named
 * by a UI string, under it. AddNodes then walks the whole tree recursively and puts every
 * non-deleted OutputRelay-type node directly under that group, flattening the hierarchy. The
 * result is null when the tree is empty or when an exception is published.
 */
using System;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class OutputRelayComponentGenerator : ISecurityComponentsGenerator
    {
		private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        private DeviceManager m_deviceManager;

        public OutputRelayComponentGenerator(DeviceManager deviceManager)
        {
            m_deviceManager = deviceManager;
        }

        public Node<ISecurityComponent> GetComponents()
        {
            Node<ISecurityComponent> root = null;
            try
            {
                DataNode physicalTree = m_deviceManager.GetTree(DeviceManager.PHYSICAL);

                if (physicalTree.Count > 0)
                {
                    DataNode outputRelayFolder = physicalTree;
                    if (outputRelayFolder != null)
                    {
                        root = new Node<ISecurityComponent>(new OutputRelayComponent(outputRelayFolder));
                        // The extra node is built from a new DataNode with IsGroup set, so its Id
                        // is empty. Only its name and type mark it as the all-relays node.
                        Node<ISecurityComponent> all = new Node<ISecurityComponent>(new OutputRelayComponent(new DataNode { IsGroup = true, Type = DataNode.NodeType.OutputRelay, NodeName = AssemblyStrings.UserInterface.AllOutputRelaysNode }));
                        root.Children.Add(all);
                        AddNodes(all, outputRelayFolder.Childs, 0);
                    }
                    else
                    {
                        m_logger.Error("The output relays branch could not be found in the PHYSICAL tree. Empty tree returned.");
                    }
                }
                else
                {
                    // An empty PHYSICAL tree counts as having no relays: this is logged at debug
                    // level only, and null is returned.
                    m_logger.Debug("No output relay defined when calling OutputRelayGenerator.GetComponents.");
                }
            }
            catch (Exception exception)
            {
                // Exceptions are published, not rethrown. A failure after root was assigned
                // returns the partly filled tree.
                UIExceptionManager.PublishNow(this, exception);
            }

            return root;
        }

        private void AddNodes(Node<ISecurityComponent> root, DataNode[] nodesToAdd, int level)
        {
            Node<ISecurityComponent> parentFolder = null;
            // parentFolder starts as the node passed in, so each relay found in this call is
            // attached directly to it.
            parentFolder = root;

            foreach (DataNode dataNode in nodesToAdd)
            {
                // Deleted nodes are skipped together with their subtrees.
                if (dataNode.DataNodeState != DataNode.StateType.Deleted)                
                {                    
                    if (dataNode.Type == DataNode.NodeType.OutputRelay)
                    {
                        if (parentFolder == null)
                        {
                            parentFolder = new Node<ISecurityComponent>(new OutputRelayComponent(dataNode.Parent));
                            root.Children.Add(parentFolder);                            
                        }
                        Node<ISecurityComponent> node = new Node<ISecurityComponent>(new OutputRelayComponent(dataNode));
                        parentFolder.Children.Add(node);
                    }

                    // The children of every non-deleted node are searched, whatever its type,
                    // including relays that have children. Passing root keeps relays at any depth
                    // under the same node. Example: PHYSICAL/Dev1/Relay1 and
                    // PHYSICAL/Dev2/Sub/Relay2 both become direct children of the all-relays node.
                    if (dataNode.Childs.Length > 0)
                    {
                        AddNodes(root, dataNode.Childs, level + 1);
                    }
                }
            }
        }
    }
}
