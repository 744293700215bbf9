namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System.Drawing;
    using Syravex.Video.Modules.Services.Interface.Data;

    /// <summary>
    /// Media content as the player sees it; ResourceId is an in-memory id, while the string IDs
    /// point back to the site.
    /// </summary>
    public interface IReviewContent
    {
        //reference to original siteItem ID
        string SiteItemID { get; }

        //reference to original contentItem ID
        string ContentItemId { get; }

        //internal dataCacheItem ID inside the client/SDK - unique per in-memory MediaPlayerContent
        int ResourceId { get; }

        //reference to original contentItem
        IReviewObject ContentItem { get; set; }

        //media content in a serializable format - could be used as identifier for cell content presentation
        SerializedContent SerializedContent { get; }

        string[] ImagesNames { get; set; }

        string[] OverlayImagesNames { get; set; }

        /// <summary>
        /// Loaded images that go with ImagesNames and OverlayImagesNames.
        /// </summary>
        Image[] Images { get; set; }

        Image[] OverlayImages { get; set; }

        string Caption { get; set; }

        string ContentTaskID { get; }
        ContentInfo ContentInfo { get; }
    }
}
