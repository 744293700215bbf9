/*
 * A displayable, extensible review file holding a settable path, raw byte content and read-only
 * FileInfo.
 */
using System.IO;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewFile : IReviewObject, IExtensibleObject,IDisplayable
    {
        string Path { get; set; }
        byte[] Content { get; set; }
        FileInfo Info { get; }
    }
}
