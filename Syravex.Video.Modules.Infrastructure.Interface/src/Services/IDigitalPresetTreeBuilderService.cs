/*
 * Declares how digital presets are turned into NGTreeNode trees for display. Each site gets a
 * group node, keyed by GetDigitalPresetGroupNodeKey and built by CreateDigitalPresetGroupNode, or
 * taken as the root from GetDigitalPresetGroupRootNode. Preset nodes are built one at a time or as
 * arrays from a preset list, and are keyed by preset and ContentType. The Format methods set node
 * appearance from a DigitalPresetImagesIndex, and UpdateDigitalPresetNode applies a changed preset
 * to an existing ReviewTreeNode.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives

    using System.Collections;
    using System.Collections.Generic;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
    using Syravex.VideoSolutions.Business.Common;

    #endregion Using Directives

    public interface IDigitalPresetTreeBuilderService
    {
        #region Methods

        string GetDigitalPresetGroupNodeKey(string siteId, ITreeViewService treeViewService);
        NGTreeNode CreateDigitalPresetGroupNode(string siteId,DigitalPresetImagesIndex idx,ITreeViewService treeViewService);
        void FormatDigitalPresetGroupNodeAppearance(ReviewGroupTreeNode group, DigitalPresetImagesIndex idx);

        string GetDigitalPresetNodeKey(IReviewDigitalPreset digitalPreset, ContentType content);
        NGTreeNode GetDigitalPresetNode(IReviewDigitalPreset digitalPreset, DigitalPresetImagesIndex digitalPresetImages, ContentType content);
        NGTreeNode[] GetDigitalPresetNodes(IList<IReviewDigitalPreset> DigitalPresets, DigitalPresetImagesIndex digitalPresetImages, ContentType content);

        /// <summary>
        /// Both tree-root methods default contentType to ContentType.Recorded when the caller omits
        /// it; GetDigitalPresetColumnNodes has no such default.
        /// </summary>
        NGTreeNode GetDigitalPresetGroupRootNode(string siteId, ContentType contentType = ContentType.Recorded);
        NGTreeNode GetDigitalPresetGroupTree(string siteId, IList<IReviewDigitalPreset> DigitalPresets, DigitalPresetImagesIndex DigitalPresetImages, ContentType contentType = ContentType.Recorded);

        void FormatDigitalPresetNodeAppearance(ReviewTreeNode< IReviewDigitalPreset> item, DigitalPresetImagesIndex DigitalPresetImages);
        
        NGTreeNode[] GetDigitalPresetColumnNodes(IList<IReviewDigitalPreset> digitalPresets, DigitalPresetImagesIndex digitalPresetImages, ContentType contentType);

        void UpdateDigitalPresetNode(ReviewTreeNode<IReviewDigitalPreset> item, IReviewDigitalPreset newitem, DigitalPresetImagesIndex digitalPresetImages);

        #endregion Methods
    }
}
