/*
 * Declares point-of-sale receipt handling, extending IPOSServiceContract. It covers parsing
 * receipt data for a site, a cache of receipt entities and tile views, and loading investigation
 * receipt attachments into a tile. It also covers copying an HTML validation tool or imaging it
 * for disc, and checking an HTML file.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPOSManagerService : IPOSServiceContract
    {
        IReviewReceipt GetData(string siteID, string receiptData);
		IWorkspaceTile GetPOSEntityTileViewFromCache();
        IReviewReceipt GetPOSEntityFromCache(string name);
        string GetPOSEntityName(string data);
        List<IReviewReceipt> GetReceiptEntitiesList();
        void AddReceiptToList(IReviewReceipt receipt);
        void LoadInvestigationReceiptAttachment(IReviewInvestigationReceiptAttachment receipt, string filePath, IWorkspaceTile tile, bool DisplayOnLoadComplete);
        IReviewReceipt CreateReceoptFromFileMetadata(string siteID, string filePath);
        void CopyHTMLValidateTool(string destinationFolder);
        /// <summary>
        /// Returns the tool as DiscWriterFile entries, whereas CopyHTMLValidateTool writes it to a
        /// destination folder.
        /// </summary>
        List<DiscWriterFile> GetHTMLValidateToolDiscImage();
        bool AuthenticateHTML(string htmlPath, bool addHtmlSign);
    }
}
