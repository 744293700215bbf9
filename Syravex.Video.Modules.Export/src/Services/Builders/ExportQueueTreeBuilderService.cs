/*
 * Builds the rows of the export queue tree view for started exports, with one overload for each
 * kind of export info. Video and investigation exports share one private builder, while the POS
 * overload repeats the same columns with its first two cells swapped. All overloads number rows
 * from one static counter shared across instances. Each also reads two pieces of work item state:
 * whether an exported media manager service is registered, which adds a final review column, and
 * the server side export flag, which replaces the destination folder text.
 */
using Syravex.Video.Modules.Export.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Export.Services.Builders
{
    internal class ExportQueueTreeBuilderService : IExportQueueTreeBuilderService
    {
        /// <summary>
        /// Running row number shared by every instance. Each built node uses the current value as
        /// its key and first cells, then increments it, so numbering starts at 0 and does not reset
        /// during the process.
        /// </summary>
        private static int m_Counter = 0;

        /// <summary>
        /// Returns a row whose cells are, in order: the counter, the counter padded with two
        /// leading spaces and one trailing space, the file name, a localized Started status, the
        /// destination, and Yes/No flags. For example, with the counter at 3 the key and first cell
        /// are 3 and the second cell is two spaces, 3, and a space.
        /// </summary>
        private NGTreeNode CreateExportColumnNodes(object info, IReviewExport view)
        {
            NGTreeNode nodeTree = null;
            // With an exported media manager service registered the row gets ten cells, ending
            // with the review flag. Otherwise it stops at the include-site-name flag with nine
            // cells. The standard AVI cell is inverted and shows No when ExportStandardAvi is
            // true.
            if (ReviewHelper.Instance.WorkItem.Services.Get<IExportedMediaManagerService>() != null)
                nodeTree = new NGTreeNode(m_Counter.ToString(), new NGTreeNodeSubItem[] { new NGTreeNodeSubItem(m_Counter.ToString()),
                            new NGTreeNodeSubItem("  " + m_Counter.ToString() + " "),
                            new NGTreeNodeSubItem(view.FileName),
                   new NGTreeNodeSubItem(ReviewLocalizationManager.Instance.LocalizeString("Started")),
                   new NGTreeNodeSubItem(IsServerSide() ? ReviewLocalizationManager.Instance.LocalizeString("Server Side")  : view.DestinationFolder),
             new NGTreeNodeSubItem(view.ExportStandardAvi ? ReviewLocalizationManager.Instance.LocalizeString("No") : ReviewLocalizationManager.Instance.LocalizeString("Yes")),
             new NGTreeNodeSubItem(view.ExportCodecsSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportAutoRunSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportIncludeSiteNameSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportReview ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
            });
            else
                nodeTree = new NGTreeNode(m_Counter.ToString(), new NGTreeNodeSubItem[] { new NGTreeNodeSubItem(m_Counter.ToString()),
                            new NGTreeNodeSubItem("  " + m_Counter.ToString() + " "),
                            new NGTreeNodeSubItem(view.FileName),
                   new NGTreeNodeSubItem(ReviewLocalizationManager.Instance.LocalizeString("Started")),
                   new NGTreeNodeSubItem(IsServerSide() ? ReviewLocalizationManager.Instance.LocalizeString("Server Side") : view.DestinationFolder),
             new NGTreeNodeSubItem(view.ExportStandardAvi ? ReviewLocalizationManager.Instance.LocalizeString("No") : ReviewLocalizationManager.Instance.LocalizeString("Yes")),
             new NGTreeNodeSubItem(view.ExportCodecsSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportAutoRunSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportIncludeSiteNameSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
            });

            // The view and the export info are stored on the node so handlers can reach them from
            // a selected row. The counter advances only after the node is built, which gives the
            // next row the following number.
            nodeTree.TagObject = view;
            nodeTree.Tag = info;
            m_Counter++;
            return nodeTree;
        }

        /// <summary>
        /// True only when the ServerSideExport state entry exists and is true. A missing entry
        /// counts as false, and a non-boolean value would fail the cast.
        /// </summary>
        private bool IsServerSide()
        {
            return (ReviewHelper.Instance.WorkItem.State["ServerSideExport"] != null && (bool)ReviewHelper.Instance.WorkItem.State["ServerSideExport"]);
        } 
        
        /// <summary>
        /// Uses the same columns and the same service-dependent review cell as the private builder.
        /// The padded counter comes first and the plain counter second, so POS rows lay out those
        /// two cells the other way round.
        /// </summary>
        public NGTreeNode GetExportColumnNodes(IExportPOSEntityInfo info, IReviewExport view)
        {
            NGTreeNode nodeTree;
            if (ReviewHelper.Instance.WorkItem.Services.Get<IExportedMediaManagerService>() != null)
                nodeTree = new NGTreeNode(m_Counter.ToString(), new NGTreeNodeSubItem[] { new NGTreeNodeSubItem("  " + m_Counter.ToString() + " "),
                            new NGTreeNodeSubItem(m_Counter.ToString()),
                            new NGTreeNodeSubItem(view.FileName),
                new NGTreeNodeSubItem(ReviewLocalizationManager.Instance.LocalizeString("Started")),
                new NGTreeNodeSubItem(IsServerSide() ? ReviewLocalizationManager.Instance.LocalizeString("Server Side") : view.DestinationFolder),
               new NGTreeNodeSubItem(view.ExportStandardAvi ? ReviewLocalizationManager.Instance.LocalizeString("No") : ReviewLocalizationManager.Instance.LocalizeString("Yes")),
               new NGTreeNodeSubItem(view.ExportCodecsSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportAutoRunSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportIncludeSiteNameSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportReview ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
            });
            else
                nodeTree = new NGTreeNode(m_Counter.ToString(), new NGTreeNodeSubItem[] { new NGTreeNodeSubItem("  " + m_Counter.ToString() + " "),
                            new NGTreeNodeSubItem(m_Counter.ToString()),
                            new NGTreeNodeSubItem(view.FileName),
                new NGTreeNodeSubItem(ReviewLocalizationManager.Instance.LocalizeString("Started")),
                new NGTreeNodeSubItem(IsServerSide() ? ReviewLocalizationManager.Instance.LocalizeString("Server Side") : view.DestinationFolder),
               new NGTreeNodeSubItem(view.ExportStandardAvi ? ReviewLocalizationManager.Instance.LocalizeString("No") : ReviewLocalizationManager.Instance.LocalizeString("Yes")),
               new NGTreeNodeSubItem(view.ExportCodecsSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportAutoRunSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No")),
                              new NGTreeNodeSubItem(view.ExportIncludeSiteNameSelected ? ReviewLocalizationManager.Instance.LocalizeString("Yes") : ReviewLocalizationManager.Instance.LocalizeString("No"))
            });
            nodeTree.TagObject = view;
            nodeTree.Tag = info;
            m_Counter++;
            return nodeTree;
        }

        /// <summary>
        /// Video and investigation exports share the private builder, so their rows have an
        /// identical layout and take numbers from the same counter.
        /// </summary>
        public NGTreeNode GetExportColumnNodes(IExportVideoInfo info, IReviewExport view)
        {
            return CreateExportColumnNodes(info, view);
        }

        public NGTreeNode GetExportColumnNodes(ExportInvestigationInfo info, IReviewExport view)
        {
            return CreateExportColumnNodes(info, view);
        }

    }
}
