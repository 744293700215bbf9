/*
 * Builds NGTreeNode trees for camera groups and cameras, and the string keys that identify those
 * nodes per site and content type.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface ICameraTreeBuilderService
    {
        /// <summary>
        /// Keys take the ContentType as well as the camera or group.
        /// </summary>
        string GetCameraNodeKey(IReviewCamera camera, ContentType contentType);
        string GetRootCameraGroupNodeKey(string siteID);
        string GetCameraGroupNodeKey(IReviewCameraGroup group, ContentType contentType);
        NGTreeNode[] GetCameraGroupsTree(IList<IReviewCameraGroup> groups, CameraImageIndex cameraImages, bool populateCameras);
        /// <summary>
        /// Overload adding a ContentType and lazyload, which defaults to true when omitted.
        /// </summary>
        NGTreeNode[] GetCameraGroupsTree(IList<IReviewCameraGroup> groups, CameraImageIndex cameraImages, ContentType content, bool populateCamera, bool lazyload = true);
        /// <summary>
        /// Plural methods return arrays of nodes; their singular forms build one node.
        /// </summary>
        NGTreeNode[] GetCameraNodes(IList<IReviewCamera> cameras, CameraImageIndex cameraImages, ContentType content);
        NGTreeNode GetCameraGroupNode(IReviewCameraGroup group, CameraImageIndex cameraImages, ContentType content);
        NGTreeNode GetRootCameraGroupNode(string siteID,CameraImageIndex cameraImages);
        NGTreeNode GetCameraNode(IReviewCamera camera, CameraImageIndex cameraImages, ContentType content);
        /// <summary>
        /// Column-node variants of GetCameraNodes and GetCameraNode, with the same inputs.
        /// </summary>
        NGTreeNode[] GetCameraColumnNodes(IList<IReviewCamera> cameras, CameraImageIndex cameraImages, ContentType content);
        NGTreeNode GetCameraColumnNode(IReviewCamera camera, CameraImageIndex cameraImages, ContentType content);
        NGTreeNode[] GetGroupContents(IReviewCameraGroup group, CameraImageIndex cameraImages, ContentType contentType);
        /// <summary>
        /// Apply appearance from CameraImageIndex to an existing node; the camera form also takes
        /// the camera.
        /// </summary>
        void FormatCameraGroupNodeAppearance(NGTreeNode node, CameraImageIndex cameraImages);
        void FormatCameraNodeAppearance(NGTreeNode node, IReviewCamera camera, CameraImageIndex cameraImages);
    }
}
