/*
 * A service that exports review files to a destination folder or returns them as disc writer
 * files.
 */
namespace Syravex.Video.Modules.Export.Services
{
    using System.Collections.Generic;

    public interface IReviewExportService
    {
        void ExportReviewFiles(string destination);

        List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.DiscWriterFile> GetReviewExportDiscImage();
    }
}
