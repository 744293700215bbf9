/*
 * Root object for XML serialization of a workspace list, with the serializer code taken from a
 * pregenerated assembly.
 */
using System.Xml.Serialization;
using System.Drawing.Design;

namespace Syravex.Video.Modules.WorkSpace.Common
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class ArrayOfWorkSpaceData
    {
        private ExtendedList<WorkSpaceData> m_WorkSpacesData;


        /// <summary>
        /// Keeps the given list instance itself, so later changes to it show through Workspaces.
        /// </summary>
        public ArrayOfWorkSpaceData(ExtendedList<WorkSpaceData> workspaces)
        {
            m_WorkSpacesData = workspaces;
        }

        public ArrayOfWorkSpaceData()
        {
            m_WorkSpacesData = new ExtendedList<WorkSpaceData>();
        }

        /// <summary>
        /// Each entry is written as a repeated WorkSpaceData element directly under the root.
        /// </summary>
        [XmlElement("WorkSpaceData")]
        public ExtendedList<WorkSpaceData> Workspaces
        {
            get {  return m_WorkSpacesData;  }
        }
    }
}
