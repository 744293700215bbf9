/*
 * An attachment that wraps a replaceable review file and exposes a read-only file name.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewFileAttachment : IReviewAttachment, IReviewObject, IExtensibleObject, IDisplayable
    {
        IReviewFile File { get; set; }
        string FileName { get; }
    }
}
