/*
 * Describes a displayable file by name and path, optionally carrying its bytes in memory. Identity
 * comes from hashing: the path's hash code becomes ResourceID, and UniquID hashes that text again
 * with a suffix.
 */
using System.Security.Permissions;
using System.Xml.Serialization;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

using System.IO;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewFile : DisplayableReviewObject, 
        IReviewFile
    {
        #region Fields

        private string m_Path;
        byte[] m_Content;

        #endregion

        #region Constructors

        public ReviewFile()
        {
        }

        public ReviewFile(string fileName, string filePath)
        {
            m_Name = fileName;
            m_Path = filePath;
            // filePath must be non-null, since GetHashCode is called on it. Two different paths
            // with the same hash code share an id.
            m_ResourceID = filePath.GetHashCode().ToString();
            m_DisplayEventName = "DisplayFile";
        }
        #endregion

        #region Properties
        public string Path
        {
            get
            {
                return m_Path;
            }
            set
            {
                m_Path = value;
            }
        }

        /// <summary>
        /// The array is stored and returned by reference, so changes made through either side are
        /// visible to the other.
        /// </summary>
        public byte[] Content
        {
            get
            {
                return m_Content;
            }
            set
            {
                m_Content = value;
            }
        }

        public FileInfo Info
        {
            get
            {
                // A new FileInfo is built on each read. With the parameterless constructor the
                // path stays null, and FileInfo then throws ArgumentNullException.
                return new FileInfo(m_Path);
            }
        }
        #endregion

        #region Overrides from ReviewObject

        public override int UniquID
        {
            get
            {
                // Recomputed on every read from the current ResourceID; for example, a ResourceID
                // of "12345" hashes "12345File". Changing ResourceID changes this value.
                return (ResourceID + "File").GetHashCode();
            }
        }
        #endregion

    }
}
