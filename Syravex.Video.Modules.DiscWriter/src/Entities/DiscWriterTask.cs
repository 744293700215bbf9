/*
 * Holds the state of one disc-writing job. The files, destination and options are fixed when the
 * task is built. The data image and file count are set afterwards by callers. Each task starts
 * with a fresh GUID string as its resource ID, which a caller may replace.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Collections.Generic;
namespace Syravex.Video.Modules.DiscWriter.Entities
{
	public class DiscWriterTask : ReviewObject, IDiscWriterTask
	{
		private String m_ResourceID;
		private DiscWriterFile[] m_FileLocations;
		private String m_Destination;
		private DiscWriteOptions m_Options;
		private SolteLin.Burner.DataDisc m_DataImage;
		private int m_FilesCount;
		/// <summary>
		/// Created at construction so HandeledDataFiles never returns null. The getter hands out
		/// this same list, so callers add to it directly.
		/// </summary>
		private List<String> _handeledDataFiles = new List<String>();

		public DiscWriterTask()
		{
			m_ResourceID = Guid.NewGuid().ToString();
		}

		public DiscWriterTask(DiscWriterFile[] fileLocations, String destination, DiscWriteOptions options)
					: this()
		{
			m_FileLocations = fileLocations;
			m_Destination = destination;
			m_Options = options;
		}

		#region IDiscWriterTask Members

		public String ResourceID { get { return m_ResourceID; } set { m_ResourceID = value; } }

		public DiscWriterFile[] FileLocations { get { return m_FileLocations; } }

		public List<String> HandeledDataFiles { get { return _handeledDataFiles; } }

		public String Destination { get { return m_Destination; } }

		public DiscWriteOptions Options { get { return m_Options; } }

		public SolteLin.Burner.DataDisc DataImage { get { return m_DataImage; } set { m_DataImage = value; } }

		public int FilesCount { get { return m_FilesCount; } set { m_FilesCount = value; } }

		#endregion IDiscWriterTask Members

	}
}
