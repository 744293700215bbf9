using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The clip is compressed in SM4, which only the product's codec plays: it cannot become a
    /// generic AVI.
    /// </summary>
    [Serializable]
    public class CannotExportSM4Compression : Exception
    {
        /// <summary>The error about the file <paramref name="fileName"/>.</summary>
        public CannotExportSM4Compression(string fileName)
            : base(string.Format("The file {0} is compressed in SM4 and cannot be exported as a generic AVI.", fileName))
        {
        }

        /// <summary>Rebuilds the error sent across a boundary.</summary>
        protected CannotExportSM4Compression(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The clip is compressed in the product's SJPG (4CIF), which only the product's codec plays:
    /// it cannot become a generic AVI.
    /// </summary>
    [Serializable]
    public class CannotExportSJPG_4CIFCompression : Exception
    {
        /// <summary>The error about the file <paramref name="fileName"/>.</summary>
        public CannotExportSJPG_4CIFCompression(string fileName)
            : base(string.Format("The file {0} is compressed in SJPG and cannot be exported as a generic AVI.", fileName))
        {
        }

        /// <summary>Rebuilds the error sent across a boundary.</summary>
        protected CannotExportSJPG_4CIFCompression(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The clip is compressed in the product's MPEG-4 (4CIF), which only the product's codec
    /// plays: it cannot become a generic AVI.
    /// </summary>
    [Serializable]
    public class CannotExportMPEG4_4CIFCompression : Exception
    {
        /// <summary>The error about the file <paramref name="fileName"/>.</summary>
        public CannotExportMPEG4_4CIFCompression(string fileName)
            : base(string.Format("The file {0} is compressed in the product's MPEG-4 and cannot be exported as a generic AVI.", fileName))
        {
        }

        /// <summary>Rebuilds the error sent across a boundary.</summary>
        protected CannotExportMPEG4_4CIFCompression(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
