namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface describing a tour item
    /// </summary>
    public interface IReviewTourItem: IReviewObject, IExtensibleObject
    {
        /// <summary>
        /// Camera used in the tour item
        /// </summary>
        IReviewCamera Camera { get; }
        /// <summary>
        /// Dwell time
        /// </summary>
        int DwellTime { get; }
        /// <summary>
        /// Reference to a preset
        /// </summary>
        IReviewPreset Preset { get; }
        /// <summary>
        /// Sequence Number
        /// </summary>
        int SequenceNumber { get; }
        /// <summary>
        /// Site that defines this tour item
        /// </summary>
        IReviewSite Site { get; }
    }
}
