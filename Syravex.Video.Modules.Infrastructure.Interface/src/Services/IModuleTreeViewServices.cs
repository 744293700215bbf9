using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>The live module's camera tree (registered by the live module, used by the others).</summary>
    public interface ILiveTreeViewService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
    }

    /// <summary>The live module's camera list.</summary>
    public interface ILiveListViewService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
    }

    /// <summary>The live module's search results list.</summary>
    public interface ILiveListSearchService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
    }

    /// <summary>The live module's search views.</summary>
    public interface ILiveSearchViewService : ISearchViewService
    {
    }

    /// <summary>The recorded module's camera tree (registered by the recorded module, used by the others).</summary>
    public interface IRecordedTreeViewService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
    }

    /// <summary>The recorded module's camera list.</summary>
    public interface IRecordedListViewService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
    }

    /// <summary>The recorded module's search results list.</summary>
    public interface IRecordedListSearchService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
    }

    /// <summary>The recorded module's search views.</summary>
    public interface IRecordedSearchViewService : ISearchViewService
    {
    }
}
