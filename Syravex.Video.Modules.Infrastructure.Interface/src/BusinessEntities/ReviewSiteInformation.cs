/*
 * Holds descriptive data about one site: its address, custom text, GPS position, site group,
 * master time zone, version details, virtual matrix site ID and login endpoint. Each property is a
 * plain get and set over a field, with no validation and no change notice, so the code that fills
 * the object decides every value. All reference values start as null and IsVersionCompatible
 * starts as false.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Services.Interface;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewSiteInformation : ReviewObject, IReviewSiteInformation
    {
        #region members
        IReviewAddress                      m_Address                  = null;
        string                              m_CustomInfo               = null;
        IReviewGpsPosition                  m_GpsPosition              = null;

        IReviewSiteGroup                    m_SiteGroup                = null;
        /// <summary>
        /// Backs the MasterTimeZone property; no property in this class is named after the field.
        /// </summary>
        IReviewTimeZoneInformation          m_TimeZone                 = null;

        string                              m_VirtualMatrixSiteID      = null;
        private System.Version              m_Version;
        /// <summary>
        /// Only callers set this flag. Nothing here derives it from m_Version, so the two values
        /// can disagree.
        /// </summary>
        bool                                m_IsVersionCompatible;
        #endregion members


        #region Constructor
        public ReviewSiteInformation() { }
        #endregion Constructor

        #region Public Properties
        public string VirtualMatrixSiteID                           { get { return m_VirtualMatrixSiteID; } set { m_VirtualMatrixSiteID = value; } }
        public IReviewAddress Address                               { get { return m_Address; }             set { m_Address = value; } }
        public string CustomInfo                                    { get { return m_CustomInfo; }          set { m_CustomInfo = value; } }
        public IReviewGpsPosition GpsPosition                       { get { return m_GpsPosition; }         set { m_GpsPosition = value; } }
        public IReviewSiteGroup SiteGroup                           { get { return m_SiteGroup; }           set { m_SiteGroup = value; } }
        public IReviewTimeZoneInformation MasterTimeZone            { get { return m_TimeZone; }            set { m_TimeZone = value; } }
        public Version Version                                     { get { return m_Version; }             set { m_Version = value; } }
        public bool IsVersionCompatible                             { get { return m_IsVersionCompatible; } set { m_IsVersionCompatible = value; } }
        /// <summary>
        /// Unlike the other properties, this one is auto-implemented and has no declared backing
        /// field.
        /// </summary>
        public string LoginEndpoint                                 { get; set; }
        #endregion Public Properties
    }
}
