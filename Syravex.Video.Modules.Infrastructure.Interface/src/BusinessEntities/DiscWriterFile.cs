/*
 * Pairs a source file with its target path in the disc image, plus an optional export file type.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class DiscWriterFile
    {       
        public DiscWriterFile(string source, string target)
        {
            SourcePath = source;
            ImageTargetFilePath = target;
        }

        /// <summary>
        /// The two-argument constructor leaves FileType at the default value of ExportFileType.
        /// </summary>
        public DiscWriterFile(string source, string target,ExportFileType fileType)
        {
            SourcePath = source;
            ImageTargetFilePath = target;
            FileType = fileType;
        }

        public override bool Equals(object obj)
        {
            DiscWriterFile file = obj as DiscWriterFile;
            if (file == null)
                return false;

            // Only the target path decides equality, compared without regard to case; the source
            // path and the file type are ignored.
            return (string.Compare(ImageTargetFilePath, file.ImageTargetFilePath, true) == 0);
        }

        public string SourcePath { get; set; }

        public string ImageTargetFilePath { get; set; }

        public ExportFileType FileType { get; set; }
    }
}
