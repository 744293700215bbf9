namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Content a player can hold as its playing item.
    /// </summary>
    public interface IReviewMediaContent : IReviewContent
    {
    }

    /// <summary>
    /// Live video of one camera (or of a camera's digital preset).
    /// </summary>
    public interface IReviewLiveMediaContent : IReviewPlayableMediaContent
    {
    }

    /// <summary>
    /// A tour played in one player.
    /// </summary>
    public interface IReviewTourMediaContent : IReviewMediaContent
    {
    }

    /// <summary>
    /// A map shown in a map tile.
    /// </summary>
    public interface IReviewMapContent : IReviewMediaContent
    {
    }
}
