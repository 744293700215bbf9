/*
 * Builds a security-component tree of cameras from the device manager's LOGICAL tree.
 * GetComponents searches that tree's descendants for the node named "Cameras" and makes it the
 * root. AddNodes then recursively wraps the non-deleted nodes beneath it in CameraComponent
 * entries. The result is null when the tree is empty, the folder is missing, or an exception is
 * published.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class CameraComponentGenerator : ISecurityComponentsGenerator
    {
		private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        private DeviceManager m_deviceManager;

        public CameraComponentGenerator(DeviceManager deviceManager)
        {
            m_deviceManager = deviceManager;
        }

        public Node<ISecurityComponent> GetComponents()
        {
            Node<ISecurityComponent> root = null;
            try
            {
                DataNode logicalTree = m_deviceManager.GetTree(DeviceManager.LOGICAL);

                // An empty LOGICAL tree leaves root null, and only a warning is logged.
                if (logicalTree.Count > 0)
                {
                    DataNode cameraFolder = logicalTree.FindNodeByName("Cameras", DataNode.FindOptions.Descendants);
                    if (cameraFolder != null)
                    {
                        root = new Node<ISecurityComponent>(new CameraComponent(cameraFolder));
                        AddNodes(root, cameraFolder.Childs, 0);
                    }
                    else
                    {
                        m_logger.Error("The Cameras branch could not be found in the LOGICAL tree. Empty tree returned.");
                    }
                }
                else
                {
                    m_logger.Warn("Calling the CameraComponentGenerator.GetComponents before the Device Manager LOGICAL tree is loaded. Empty tree returned.");
                }
            }
            catch (Exception exception)
            {
                // Exceptions are published, not rethrown. Callers get null unless the failure came
                // after root was assigned, in which case a partly filled tree is returned.
                UIExceptionManager.PublishNow(this, exception);
            }

            return root;
        }

        private void AddNodes(Node<ISecurityComponent> root, DataNode[] nodesToAdd, int level)
        {
            foreach (DataNode dataNode in nodesToAdd)
            {
                // A deleted node is skipped together with its whole subtree, because the recursion
                // only happens inside this check.
                if (dataNode.DataNodeState != DataNode.StateType.Deleted)
                {
                    // At level 0, the direct children of Cameras, only groups are kept; deeper
                    // down every node is kept. Example: Cameras/GroupA/Cam1 plus Cameras/Cam2
                    // yields GroupA and Cam1, but not Cam2.
                    if (dataNode.IsGroup || level > 0)
                    {
                        Node<ISecurityComponent> newNode = new Node<ISecurityComponent>(new CameraComponent(dataNode));
                        if (dataNode.IsGroup && dataNode.Childs.Length > 0)
                        {
                            AddNodes(newNode, dataNode.Childs, level + 1);
                        }
                        // The child is attached only after its own subtree is filled. Groups with
                        // no children are still attached.
                        root.Children.Add(newNode);
                    }
                }
            }
        }
    }
}
