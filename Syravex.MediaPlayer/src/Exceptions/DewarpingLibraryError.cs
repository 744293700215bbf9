/*
 * Serializable exception for a dewarping failure that carries a DewarpingStatus in a public field;
 * both constructors use the same memory-shortage message whatever the status is.
 */
using System;
using System.Runtime.Serialization;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaCore.FiltersLib;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class DewarpingLibraryError : ExceptionBase
    {
        /// <summary>
        /// The initializer runs in every constructor, so the parameterless and serialization
        /// constructors leave the field at BdStatusFailed.
        /// </summary>
        public DewarpingStatus m_dewarpingStatus = DewarpingStatus.BdStatusFailed;
        public DewarpingLibraryError()
            : base("Video cannot be played due to lack of GPU or system memory.")
        {
        }
        public DewarpingLibraryError(DewarpingStatus status)
            : base("Video cannot be played due to lack of GPU or system memory.")
        {
            m_dewarpingStatus = status;
        }
        #region Serialization

        public DewarpingLibraryError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion
    }
}
