namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing a map item
    /// </summary>
    public interface IReviewMapItem : IReviewObject, IExtensibleObject
    {
        /// <summary>
        /// Description
        /// </summary>
        string Description { get; }
    }
}
