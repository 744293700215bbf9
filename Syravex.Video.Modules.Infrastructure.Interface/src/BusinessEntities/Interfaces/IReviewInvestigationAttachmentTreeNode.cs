namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Review investigation tree node (under investigation root) representing attachments 
    /// </summary>
    public interface IReviewInvestigationAttachmentTreeNode
    {
        /// <summary>
        /// Investigation attachment
        /// </summary>
        IReviewInvestigationAttachment Data { get; }

    }
}
