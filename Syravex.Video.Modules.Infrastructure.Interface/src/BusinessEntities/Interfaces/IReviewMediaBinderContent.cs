namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing content related to opened binder
    /// </summary>
    public interface IReviewMediaBinderContent : IReviewMediaContent
    {
        /// <summary>
        /// Binder name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Exported job container
        /// </summary>
        IReviewExportJobCatalog ExportJob { get; set; }

        /// <summary>
        /// Typed as object, so consumers must cast it to whatever task type the implementation
        /// stores.
        /// </summary>
        object LoadingTask { get; set; }
    }
}
