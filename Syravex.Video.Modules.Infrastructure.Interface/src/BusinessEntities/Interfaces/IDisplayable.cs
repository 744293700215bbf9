/*
 * Lets an object show itself, with or without DisplaybleExtendedData, and carries its display
 * event name and two lists of image names.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IDisplayable
    {
        string DisplayEventName { get; set; }

        void Display();

        void Display(DisplaybleExtendedData data);

        string[] ImagesNames { get; set; }

        string[] OverlayImagesNames { get; set; }
    }
}
