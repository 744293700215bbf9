/*
 * An endpoint Uri paired with an integer rank.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System;

    public interface IReviewEndPoint
    {
        int Rank { get; }

        Uri Uri { get; }
    }
}
