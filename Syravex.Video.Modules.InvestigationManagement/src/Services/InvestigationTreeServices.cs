namespace Syravex.Video.Modules.InvestigationManagement.Services
{
    using Syravex.Video.Modules.Infrastructure.Interface.Services;

    /// <summary>The sites tree of the "View" mode.</summary>
    public interface IInvestigationSitesTreeViewService : ITreeViewService
    {
    }

    /// <summary>The investigations list of the selected site.</summary>
    public interface IInvestigationListViewService : ITreeViewService
    {
    }

    /// <summary>The found investigations of a search.</summary>
    public interface IInvestigationSearchResultTopTreeService : ITreeViewService
    {
    }

    /// <summary>The content of the found investigation that is selected.</summary>
    public interface IInvestigationSearchResultBottomTreeService : ITreeViewService
    {
    }
}
