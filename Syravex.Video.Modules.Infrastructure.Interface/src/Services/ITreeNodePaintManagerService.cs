using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Inherits node indexing, so keys passed to Mark and UnMark are resolved through that index.
    /// </summary>
    public interface ITreeNodePaintManagerService : IIndexingService<NGTreeNode>
    {
        /// <summary>
        /// The Method Marks a node having a given key in a given tree with red image, if it was marked with another color - the image will be blended red
        /// </summary>
        /// <param name="tabName">The name of tab to look in</param>
        /// <param name="key">The key of the node to be marked</param>
        void Mark(string tabName, string key);

        /// <summary>
        /// The Method unmarks a node having a given key in a given tree, that was marked before with red color.
        /// If it was marked with another color (not red) it will be left as it was
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="key"></param>
        void UnMark(string tabName, string key);
    }


}
