/*
 * Holds the state of one investigation file load: the workspace tile to show the file in, the
 * attachment being loaded, and a flag for whether to display the content once loading finishes. As
 * an IInvestigationFileLoadingOperationContext it can travel with the load and be handed back in
 * InvestigationFileDataDownloadedEventArgs, whose Context property takes that interface.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.InvestigationManagement.BusinessEntities
{
        public class InvestigationFileLoadingOperationContext : IInvestigationFileLoadingOperationContext
        {
                private IWorkspaceTile m_Player;
                private IReviewInvestigationAttachment m_Content;
                /// <summary>
                /// Defaults to true, so callers must set it to false explicitly to opt out of
                /// displaying on completion.
                /// </summary>
                private bool m_DisplayOnloadFinished = true;

                public InvestigationFileLoadingOperationContext(IWorkspaceTile player,IReviewInvestigationAttachment attachment)
                {
                        m_Player = player;
                        m_Content = attachment;
                }
                public IWorkspaceTile Player
                {
                        get { return m_Player; }
                        set { m_Player = value; }
                }

                public IReviewInvestigationAttachment Content
                {
                        get { return m_Content; }
                        set { m_Content = value; }
                }
                public bool DisplayOnloadFinished
                {
                        get { return m_DisplayOnloadFinished; }
                        set { m_DisplayOnloadFinished = value; }
                }
        }
}
