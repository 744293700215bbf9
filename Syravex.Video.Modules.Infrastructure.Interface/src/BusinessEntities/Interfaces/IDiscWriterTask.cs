/*
 * Declares a disc-writing task: the files to write, the destination, the write options and the
 * HandeledDataFiles list.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System.Collections.Generic;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IDiscWriterTask : IReviewTask, IReviewObject, IExtensibleObject
    {
        /// <summary>
        /// An array, so its length is fixed once obtained, while HandeledDataFiles is a mutable
        /// List.
        /// </summary>
        DiscWriterFile[] FileLocations { get; }

        List<string> HandeledDataFiles { get; }

        string Destination { get; }

        DiscWriteOptions Options { get; }
    }
}
