/*
 * Holds what a loading operation needs: the tile that plays, the investigation attachment being
 * loaded, and whether to display it when loading finishes.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IInvestigationFileLoadingOperationContext
    {
        IWorkspaceTile Player { get; set; }

        IReviewInvestigationAttachment Content { get; set; }

        bool DisplayOnloadFinished { get; set; }
    }
}
