/*
 * Presents an export job catalog as review content of type File, keeping the catalog's name and
 * exposing it through ExportJob.
 */
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewMediaBinderContent : ReviewContent, IReviewMediaBinderContent
    {
        object m_LoadingTask;
        string m_Name;
        public ReviewMediaBinderContent(IReviewExportJobCatalog exportCatalog)
        {
            m_Name = exportCatalog.Name;
            // The ContentItem assignment below recomputes ResourceId through GetResourceID, and
            // ContentItemId from the catalog's ResourceID, whenever that ResourceID is non-empty.
            // ContentType is only set after that assignment, so reordering these lines changes the
            // resulting id.
            m_ResourceId = exportCatalog.UniquID;
            ContentItemId = exportCatalog.ResourceID;
            ContentItem = exportCatalog;
            ContentType = ContentType.File;
        }

        #region IReviewMediaBinderContent Members

        /// <summary>
        /// Each read builds a new FileMediaContentInfo that carries the decimal text of the current
        /// ResourceId and no content item.
        /// </summary>
        public virtual ContentInfo ContentInfo
        {
            get
            {
                ContentInfo FileContentInfo = new FileMediaContentInfo();
                FileContentInfo.ResourceID = m_ResourceId.ToString();
                FileContentInfo.ContentItem = null;
                return FileContentInfo;
            }
        }

        public IReviewExportJobCatalog ExportJob
        {
            // Returns null when the current item is not an export job catalog. The setter goes
            // through ContentItem, so ResourceId is refreshed, but Name keeps the value captured
            // in the constructor.
            get { return ContentItem as IReviewExportJobCatalog; }
            set { ContentItem = value; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public object LoadingTask
        {
            get { return m_LoadingTask; }
            set { m_LoadingTask = value; }
        }

        #endregion
    }
}
