using System;
using System.Collections.Generic;

namespace SolteLin.Burner
{
    /// <summary>
    /// One entry of a data-disc layout: a file, or a folder holding further entries.
    /// </summary>
    public class DataFile
    {
        private readonly List<DataFile> _children = new List<DataFile>();

        /// <summary>
        /// Whether this entry is a folder.
        /// </summary>
        public bool IsDirectory { get; set; }

        /// <summary>
        /// Source path on the file system; for a file, the file whose content is burned.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Name of the entry on the disc.
        /// </summary>
        public string LongFilename { get; set; }

        /// <summary>
        /// Entries inside this folder.
        /// </summary>
        public IList<DataFile> Children
        {
            get { return _children; }
        }
    }
}
