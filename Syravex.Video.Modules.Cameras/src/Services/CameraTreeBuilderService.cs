/*
 * Builds the tree nodes for the camera browser: nodes for camera groups, for cameras, for a
 * per-site root, and two-column camera nodes. PopulateTreeGroups does the group walk for the
 * GetCameraGroupsTree overloads, and GetCameraNode and the Format methods set node labels and
 * icons. Node keys come from hashing a string built from the entity ID and content type. The
 * injected WorkItem supplies the property and site services, so the methods that read
 * PropertyService or use the sites manager need it set first. The
 * "UseIntelliStreamIDForCameraTree" and "HideEmptyCameraGroup" settings control how cameras are
 * labelled and whether empty groups are dropped.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

using Syravex.Video.Modules.Cameras.Entities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Cameras.Services
{
    public class CameraTreeBuilderService : ICameraTreeBuilderService
    {
        WorkItem m_WorkItem;
        /// <summary>
        /// Read once in the constructor, so a later change to the setting does not affect an
        /// existing instance.
        /// </summary>
        bool m_UseIntelliStreamID;
        
        public CameraTreeBuilderService()
        {
            m_UseIntelliStreamID =  ReviewSettings.Instance.GetBoolean("UseIntelliStreamIDForCameraTree", true);
        }

        public string GetCameraNodeKey(IReviewCamera camera, ContentType contentType)
        {
            // The string ID and the enum's integer are concatenated before hashing, so UniquID
            // "cam7" with a content value of 2 hashes the string "cam72".
            return (camera.UniquID + (int)contentType).GetHashCode().ToString();
        }

        public string GetRootCameraGroupNodeKey(string siteID)
        {
            const string StrRoot = "Cameras";
            // Site "S1" gives the hash of "CamerasS1", so each site gets its own root key.
            return (StrRoot + siteID).GetHashCode().ToString();
        }

        public string GetCameraGroupNodeKey(IReviewCameraGroup group, ContentType contentType)
        {
            return (group.UniquID + (int)contentType).GetHashCode().ToString();
        }

        public NGTreeNode[] GetCameraGroupsTree(IList<IReviewCameraGroup> groups, CameraImageIndex cameraImages, bool populateCameras)
        {
            // Host view content is fixed here, and groups are only built lazily, because the
            // 4-argument call binds to the overload that passes true.
            NGTreeNode[] TreeNodes = GetCameraGroupsTree(groups, cameraImages, ContentType.HostView, populateCameras);
            CameraGroupTreeNode Node;
            bool ShowEmptyGroups;
            foreach (NGTreeNode TreeNode in TreeNodes)
            {
                // The cast holds because PopulateTreeGroups with a null parent adds only
                // CameraGroupTreeNode instances to the result.
                Node = (CameraGroupTreeNode)TreeNode;
                // The flag is true when the group has child groups, not when it is empty; only
                // those nodes get a placeholder so they can be expanded.
                ShowEmptyGroups = Node.Data.ChildGroupCount > 0;
                // add a dummy node to create the tree +
                if (ShowEmptyGroups)
                    Node.Nodes.Insert(0, new Infrastructure.UI.Controls.NGLoadingTreeNode());
            }
            return TreeNodes;
        }

        public NGTreeNode[] GetCameraGroupsTree(IList<IReviewCameraGroup> groups, CameraImageIndex idx, ContentType content, bool populateCameras)
        {
            List<NGTreeNode> TreeNodes = new List<NGTreeNode>();

            // A null or empty list gives an empty array rather than null.
            if ((groups != null) && (groups.Count > 0))
                PopulateTreeGroups(groups, null, TreeNodes, idx, content, populateCameras, true);

            return TreeNodes.ToArray();
        }

        /// <summary>
        /// This overload is only picked when lazyload is passed explicitly, since 4-argument calls
        /// prefer the overload above without the optional parameter.
        /// </summary>
        public NGTreeNode[] GetCameraGroupsTree(IList<IReviewCameraGroup> groups, CameraImageIndex idx, ContentType content, bool populateCameras, bool lazyload = true)
        {
            List<NGTreeNode> TreeNodes = new List<NGTreeNode>();

            if ((groups != null) && (groups.Count > 0))
                PopulateTreeGroups(groups, null, TreeNodes, idx, content, populateCameras, lazyload);

            return TreeNodes.ToArray();
        }

        public NGTreeNode GetRootCameraGroupNode(string siteID, CameraImageIndex cameraImages)
        {
            // The root node carries no group object, only the site ID and the fixed label.
            CameraGroupTreeNode Node = new CameraGroupTreeNode(GetRootCameraGroupNodeKey(siteID), null, "Cameras");
            Node.SiteID = siteID;
            FormatCameraGroupNodeAppearance(Node, cameraImages);
            return Node;
        }

        /// <summary>
        /// A group counts as visible if it has cameras of its own or if any descendant group does,
        /// checked depth first and stopping at the first match.
        /// </summary>
        private bool ShowGroup(IReviewCameraGroup curGroup)
        {
            if (curGroup.Cameras != null && curGroup.Cameras.Count != 0)
            {
                return true;
            }
            else if (curGroup.ChildGroupCount != 0)
            {
                // Sub-groups are fetched before they are walked, so this check can trigger loading
                // of a whole branch for a group with no cameras.
                curGroup.LoadSubGroupsOnDemand();
                foreach (IReviewCameraGroup group in curGroup.CameraGroups)
                {
                    if (ShowGroup(group))
                    {
                        return true;
                    }

                }
                return false;
            }
            else
                return false;

        }

        public NGTreeNode[] GetGroupContents(IReviewCameraGroup group, CameraImageIndex cameraImages, ContentType contentType)
        {
            List<NGTreeNode> list = new List<NGTreeNode>();

            bool hideEmptyGroups = ReviewHelper.Instance.Settings.GetBoolean("HideEmptyCameraGroup", false);
            foreach (IReviewCameraGroup camGroup in group.CameraGroups)
            {
                // With the setting off, every child group is shown; with it on, each one goes
                // through the recursive ShowGroup check.
                if (hideEmptyGroups == false || (hideEmptyGroups == true && ShowGroup(camGroup)))
                {
                    CameraGroupTreeNode Node = new CameraGroupTreeNode(GetCameraGroupNodeKey(camGroup, contentType), camGroup, camGroup.Name);
                    Node.SiteID = camGroup.SiteID;
                    FormatCameraGroupNodeAppearance(Node, cameraImages);
                    list.Add(Node);
                }
            }

            // Child group nodes come first in the returned array, followed by camera nodes, and
            // cameras are never filtered.
            foreach (IReviewCamera camera in group.Cameras)
            {
                NGTreeNode camNode = GetCameraNode(camera, cameraImages, contentType);
                list.Add(camNode);
            }

            return list.ToArray();
        }

        public NGTreeNode GetCameraGroupNode(IReviewCameraGroup group, CameraImageIndex cameraImages, ContentType content)
        {
            CameraGroupTreeNode Node = new CameraGroupTreeNode(GetCameraGroupNodeKey(group, content), group, group.Name);
            // Marked not loaded, so its children are expected to be fetched later; SiteID is not
            // set here, unlike in GetGroupContents.
            Node.LoadingStatus = NodeLoadingStatus.NotLoaded;
            FormatCameraGroupNodeAppearance(Node, cameraImages);
            return Node;
        }

        public NGTreeNode GetCameraNode(IReviewCamera camera, CameraImageIndex cameraImages, ContentType content)
        {
            CameraTreeNode camNode;
            // The suffix is only added when the property exists and equals "On" exactly; any other
            // value falls back to the plain camera name.
            if (PropertyService.Contains("Show keyboard shortcuts") && PropertyService["Show keyboard shortcuts"] == "On")
            {
                string name = string.Empty;
                if (m_UseIntelliStreamID)
                {
                    // For example, a camera named "Lobby" with IntelliStream number 12 is labelled
                    // "Lobby (12)"; with the setting off, the resource ID is used instead.
                    name = string.Format("{0} ({1})", camera.Name, camera.IntelliStreamCameraNumber.ToString());

                }
                else
                    name = string.Format("{0} ({1})", camera.Name, camera.ResourceID);

                camNode = new CameraTreeNode(GetCameraNodeKey(camera, content),
                    camera,
                    name);
            }
            else
            {
                camNode = new CameraTreeNode(GetCameraNodeKey(camera, content),
                    camera,
                    camera.Name);
            }
            FormatCameraNodeAppearance(camNode, camera, cameraImages);
            return camNode;
        }

        public NGTreeNode[] GetCameraNodes(IList<IReviewCamera> cameras, CameraImageIndex cameraImages, ContentType content)
        {
            List<NGTreeNode> Nodes = new List<NGTreeNode>();
            NGTreeNode CamNode;
            foreach (IReviewCamera Camera in cameras)
            {
                CamNode = GetCameraNode(Camera, cameraImages, content);
                Nodes.Add(CamNode);
            }

            return Nodes.ToArray();
        }

        /// <summary>
        /// Builds nodes for the given groups and adds them to result when parent is null, or under
        /// parent otherwise. It recurses into sub-groups when lazyLoad is false.
        /// </summary>
        void PopulateTreeGroups(IList<IReviewCameraGroup> groups, NGTreeNode parent, List<NGTreeNode> result, CameraImageIndex cameraImages, ContentType content, bool populateCameras, bool lazyLoad = true)
        {
            // Read again on each recursive call, so one tree walk always uses the current setting.
            bool hideEmptyGroups  = ReviewHelper.Instance.Settings.GetBoolean("HideEmptyCameraGroup", false); 
            foreach (IReviewCameraGroup group in groups)
            {
                if (hideEmptyGroups == false || (hideEmptyGroups == true && ShowGroup(group)))
                {
                    CameraGroupTreeNode grpNode = new CameraGroupTreeNode(GetCameraGroupNodeKey(group, content), group, group.Name);
                    grpNode.SiteID = group.SiteID;
                    //this is used to show up the "all camera" group node when search look up is invoked. Below is a hack till the response field for the service call is identified.
                    if(group.Name == "All Cameras" )
                    {
                        grpNode.LoadingStatus = NodeLoadingStatus.NotLoaded;
                    }
                    else
                    {
                        grpNode.LoadingStatus = NodeLoadingStatus.Loaded;
                    }
                    // Every status set above is either Loaded or NotLoaded, so this always picks
                    // the normal group icon here, not the error icon.
                    FormatCameraGroupNodeAppearance(grpNode, cameraImages);

                    // Sub-groups are added before the group's cameras, so in an eagerly built tree
                    // child groups come before cameras under each node.
                    if (!lazyLoad)
                        PopulateTreeGroups(group.CameraGroups, grpNode, result, cameraImages, content, populateCameras, false);

                    if (populateCameras)
                    {
                        foreach (IReviewCamera cam in group.Cameras)
                        {
                            // Uses the camera-only constructor rather than GetCameraNode, so the
                            // keyboard-shortcut label suffix is not applied to these nodes.
                            CameraTreeNode camNode = new CameraTreeNode(cam);
                            FormatCameraNodeAppearance(camNode, cam, cameraImages);
                            grpNode.Nodes.Add(camNode);
                        }
                    }

                    // The node is attached only after its whole subtree is built; top-level nodes
                    // go into result, and nested ones go under their parent.
                    if (parent == null)
                        result.Add(grpNode);
                    else
                        parent.Nodes.Add(grpNode);
                }
            }
        }

        #region   GetCameraColumnNodes
        public NGTreeNode[] GetCameraColumnNodes(IList<IReviewCamera> cameras, CameraImageIndex cameraImages, ContentType content)
        {
            List<NGTreeNode> Nodes = new List<NGTreeNode>();
            NGTreeNode CamNode;
            foreach (IReviewCamera Camera in cameras)
            {
                CamNode = GetCameraColumnNode(Camera, cameraImages, content);
                Nodes.Add(CamNode);
            }

            return Nodes.ToArray();
        }

        public NGTreeNode GetCameraColumnNode(IReviewCamera camera, CameraImageIndex cameraImages, ContentType content)
        {
            // Needs the injected WorkItem; the camera's SiteID is passed as the resource ID for
            // the site lookup.
            ISitesManagerService siteManger = m_WorkItem.Services.Get<ISitesManagerService>();
            IReviewSiteInformation siteInfo = siteManger.GetSiteInformationByResourceID(camera.SiteID);
            
            // Gives the node two column texts: the camera name and the name of the site it belongs
            // to.
            CameraTreeNode camNode = new CameraTreeNode(GetCameraNodeKey(camera, content),
                                                                camera,
                                                                new string[] { camera.Name, siteInfo.Name });

            FormatCameraNodeAppearance(camNode, camera, cameraImages);
            return camNode;
        }
        #endregion

        public void FormatCameraNodeAppearance(NGTreeNode node, IReviewCamera camera, CameraImageIndex idx)
        {
            // One icon per camera, chosen by the image index for that camera.
            node.LeftImageIndices = new int[] { idx.GetImageIndexByCamera(camera) };
        }

        public void FormatCameraGroupNodeAppearance(NGTreeNode node, CameraImageIndex idx)
        {
            // Only the Error status gets a different icon; NotLoaded and Loaded both use the
            // normal group icon.
            if (node.LoadingStatus == NodeLoadingStatus.Error)
            {
                node.LeftImageIndices = new int[] { idx.CameraGroupErrorIndex };
            }
            else
            {
                node.LeftImageIndices = new int[] { idx.CameraGroupIndex };
            }
        }

        /// <summary>
        /// Set by dependency injection; it must be set before any use of PropertyService or
        /// GetCameraColumnNode.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            set
            {
                m_WorkItem = value;
            }
            get
            {
                return m_WorkItem;
            }
        }

        #region Service Properties

        public IPropertyService PropertyService
        {
            get
            {
                // The service is looked up on every access rather than cached.
                return WorkItem.Services.Get<IPropertyService>();
            }
        }

        #endregion
    }

}
