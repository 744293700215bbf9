/*
 * Declares the pending exports tree view on top of the tree, paint and NGTreeNode indexing
 * services. It adds insertion with subitems at an index, sorting by ID and restoring the sort,
 * checks for export progress overall or per site, and the pending export list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPendingExportsTreeViewService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
        void Insert(NGTreeNode parent, NGTreeNodeSubItem[] children, int index, object obj, object tag);
        void SortById();
        void RestoreSort();
        bool IsExportInProgress();
        bool IsExportInProgressForSite(string siteID);
        List<IExportInfo> GetPendingExports();

    }
}
