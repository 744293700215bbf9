/*
 * Plain data holder for one revision of an investigation: when it was made, by which user, and
 * with what annotation text.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewInvestigationRevision : ReviewObject, IReviewInvestigationRevision
    {
        #region Contructor

        public ReviewInvestigationRevision()
            : base()
        {
        }

        #endregion // Contructor

        #region Properties

        /// <summary>
        /// Defaults to DateTime.MinValue until a caller sets it; nothing in this class fills it in.
        /// </summary>
        DateTime m_CreationTime;
        public DateTime CreationTime
        {
            get { return m_CreationTime; }
            set { m_CreationTime = value; }
        }

        string m_UserName;
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        string m_Annotation;
        public string Annotation
        {
            get { return m_Annotation; }
            set { m_Annotation = value; }
        }


        #endregion // Properties
    }
}
