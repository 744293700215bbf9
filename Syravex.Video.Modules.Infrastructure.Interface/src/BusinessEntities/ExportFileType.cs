/*
 * Kinds of export file; None is zero, so unset values read as None.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public enum ExportFileType
    {
        None,
        DataFile,
        ReviewFile,
        CodecFile,
    }
}
