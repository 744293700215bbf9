/*
 * Export task entity holding the parameters of one video export: camera, time window, file name,
 * options, destination and temporary destination, resource ID and several flags. Camera, Start,
 * End and FileName have internal setters, so they can be assigned only within the declaring
 * assembly, while the other members can be set by any caller. No member validates or relates
 * values.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewVideoExportTask : ReviewObject, IReviewVideoExportTask
    {
        private IReviewCamera m_Camera;
        private DateTime m_End;
        private string m_FileName;
        private ReviewExportOptions m_Options;
        private string m_ResourceID;
        private DateTime m_Start;
        private string m_Destination;
        private string m_TempDestination;
        private bool m_IsCDorDVD;
        private bool m_ServerSideExport;

        public bool ServerSideExport
        {
            get { return m_ServerSideExport; }
            set { m_ServerSideExport = value; }
        }

        #region IReviewVideoExportTask Members

        public bool IsCDorDVD
        {
            get { return m_IsCDorDVD; }
            set { m_IsCDorDVD = value; }
        }

        #endregion

        #region IReviewVideoExportTask Members

        public IReviewCamera Camera
        {
            get
            {
                return m_Camera;
            }
            // Internal setter: outside the assembly, Camera can only be read through this class.
            internal set
            {
                m_Camera = value;
            }
        }

        /// <summary>
        /// End and Start are stored as given. Nothing here checks that Start precedes End.
        /// </summary>
        public DateTime End
        {
            get
            {
                return m_End;
            }
            internal set
            {
                m_End = value;
            }
        }

        public string FileName
        {
            get
            {
                return m_FileName;
            }
            internal set
            {
                m_FileName = value;
            }
        }

        /// <summary>
        /// Unlike FileName and the time window, Options has a public setter, so any holder of the
        /// task can change it.
        /// </summary>
        public ReviewExportOptions Options
        {
            get
            {
                return m_Options;
            }
            set
            {
                m_Options = value;
            }
        }

        public DateTime Start
        {
            get
            {
                return m_Start;
            }
            internal set
            {
                m_Start = value;
            }
        }
        #endregion

        #region IReviewExportTask Members

        public string Destination
        {
            get { return m_Destination; }
            set { m_Destination = value; }
        }

        /// <summary>
        /// Kept apart from Destination. This class never copies or combines the two paths.
        /// </summary>
        public string TempDestination
        {
            get { return m_TempDestination; }
            set { m_TempDestination = value; }
        }

        /// <summary>
        /// A plain string that is not checked for format, emptiness or uniqueness.
        /// </summary>
        public string ResourceID
        {
            get { return m_ResourceID; }
            set { m_ResourceID = value; }
        }

        #endregion

        #region IReviewTask Members

        public void Export()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IReviewVideoExportTask Members

        /// <summary>
        /// DigitalPtzPosition and DigitalPresetName are auto-properties that default to null. A
        /// task can carry one, both or neither.
        /// </summary>
        public IReviewDigitalPtzPosition DigitalPtzPosition { get; set; }

        public string DigitalPresetName { get; set; }

        #endregion

        #region IReviewExportTask Members


        /// <summary>
        /// Defaults to false. Only an explicit assignment changes it.
        /// </summary>
        public bool IsInvestigation { get; set; }

        #endregion
    }
}
