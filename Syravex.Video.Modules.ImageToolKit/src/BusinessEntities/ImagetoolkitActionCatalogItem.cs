namespace Syravex.Video.Modules.ImageToolKit.BusinessEntities
{
    /// <summary>
    /// The action catalog entries of the Image Toolkit module, checked by their names.
    /// </summary>
    public enum ImagetoolkitActionCatalogItem
    {
        /// <summary>
        /// Opening the Image Toolkit on a site's video.
        /// </summary>
        PriviligeImageToolKit
    }
}
