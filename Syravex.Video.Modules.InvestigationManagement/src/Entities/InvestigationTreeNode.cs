/*
 * Builds the tree node that shows an investigation, along with the struct of image-list indices
 * that attachment and investigation nodes use for their icons. The node constructor fills the
 * columns from the investigation and either removes the site column or swaps the site ID for the
 * site name looked up through the sites manager service. It then adds one child node per child
 * investigation. The node and the accessibility object share the investigation through Data. The
 * struct is filled once by its constructor and copied into each node constructor, which reads only
 * the index it needs.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using Syravex.Video.Modules.Investigation.Entities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.VideoSolutions.Business.Common;


namespace Syravex.Video.Modules.InvestigationManagement.Entities
{
    /// <summary>
    /// Holds image-list positions for each kind of tree item. As a struct it is copied on
    /// assignment, so setting a property on a copy leaves the original unchanged.
    /// </summary>
    public struct InvestigationImageIndex
    {

        #region Data Treenodes Type ImageIndices
        private int m_ConnectedIndex;
        private int m_DisconnectedIndex;
        private int m_SiteGroupIndex;
        private int m_LowAlarmAttachmentIndex;
        private int m_CriticalAlarmAttachmentIndex;
        private int m_MediumAlarmAttachmentIndex;
        private int m_HighAlarmAttachmentIndex;
        private int m_FileAttachmentIndex;
        private int m_ImageAttachmentIndex;
        private int m_InvestigationIndex;
        private int m_ReceiptAttachmentIndex;
        private int m_FaceCropAttachmentIndex;
        private int m_DigitalPresetIndex;
        #endregion
        private int m_EmptyIndex;
        private CameraImageIndex m_CameraIndex;

        /// <summary>
        /// Arguments are positional and do not follow field order: after the camera indices come
        /// file, image, investigation, receipt, then low, medium, high and critical alarm, then
        /// face crop and digital preset. Swapping two ints compiles silently and gives nodes the
        /// wrong icon.
        /// </summary>
        public InvestigationImageIndex(int emptyIdx,
                       int connectediDX, int disconnectedIdx,
                       int sitegroupIdx, CameraImageIndex cameraIndex,
                       int fileAttachmentIdx, int imageAttachmentIdx,
                       int investigationIdx, int receiptAttachmentIdx,
                       int lowAlarmAttachmentIdx, int mediumAlarmAttachmentIdx,
                       int highAlarmAttachmentIdx,
                       int criticalAlarmAttachmentIdx,
                       int faceCropAttachmentIdx,
                       int digitalPresetIdx)
        {
            m_EmptyIndex = emptyIdx;
            m_ConnectedIndex = connectediDX;
            m_DisconnectedIndex = disconnectedIdx;
            m_SiteGroupIndex = sitegroupIdx;
            m_CameraIndex = cameraIndex;

            m_LowAlarmAttachmentIndex = lowAlarmAttachmentIdx;
            m_MediumAlarmAttachmentIndex = mediumAlarmAttachmentIdx;
            m_HighAlarmAttachmentIndex = highAlarmAttachmentIdx;
            m_FileAttachmentIndex = fileAttachmentIdx;
            m_ImageAttachmentIndex = imageAttachmentIdx;
            m_InvestigationIndex = investigationIdx;
            m_ReceiptAttachmentIndex = receiptAttachmentIdx;
            m_CriticalAlarmAttachmentIndex = criticalAlarmAttachmentIdx;
            m_FaceCropAttachmentIndex = faceCropAttachmentIdx;
            m_DigitalPresetIndex = digitalPresetIdx;
        }

        public int ConnectedIndex
        {
            get { return m_ConnectedIndex; }
            set { m_ConnectedIndex = value; }
        }

        public int DisconnectedIndex
        {
            get { return m_DisconnectedIndex; }
            set { m_DisconnectedIndex = value; }
        }

        public int SiteGroupIndex
        {
            get { return m_SiteGroupIndex; }
            set { m_SiteGroupIndex = value; }
        }

        public int InvestigationIndex
        {
            get { return m_InvestigationIndex; }
            set { m_InvestigationIndex = value; }
        }

        public CameraImageIndex CameraIndex
        {
            get { return m_CameraIndex; }
            set { m_CameraIndex = value; }
        }

        public int LowAlarmAttachmentIndex
        {
            get { return m_LowAlarmAttachmentIndex; }
            set { m_LowAlarmAttachmentIndex = value; }
        }

        public int MediumAlarmAttachmentIndex
        {
            get { return m_MediumAlarmAttachmentIndex; }
            set { m_MediumAlarmAttachmentIndex = value; }
        }

        public int HighAlarmAttachmentIndex
        {
            get { return m_HighAlarmAttachmentIndex; }
            set { m_HighAlarmAttachmentIndex = value; }
        }

        public int CriticalAlarmAttachmentIndex
        {
            get { return m_CriticalAlarmAttachmentIndex; }
            set { m_CriticalAlarmAttachmentIndex = value; }
        }

        public int FileAttachmentIndex
        {
            get { return m_FileAttachmentIndex; }
            set { m_FileAttachmentIndex = value; }
        }

        public int ImageAttachmentIndex
        {
            get { return m_ImageAttachmentIndex; }
            set { m_ImageAttachmentIndex = value; }
        }

        public int ReceiptAttachmentIndex
        {
            get { return m_ReceiptAttachmentIndex; }
            set { m_ReceiptAttachmentIndex = value; }
        }

        public int FaceCropAttachmentIndex
        {
            get { return m_FaceCropAttachmentIndex; }
            set { m_FaceCropAttachmentIndex = value; }
        }

        public int DigitalPresetIndex
        {
            get { return m_DigitalPresetIndex; }
            set { m_DigitalPresetIndex = value; }
        }

        public int EmptyIndex
        {
            get { return m_EmptyIndex; }
            set { m_EmptyIndex = value; }
        }

        /// <summary>
        /// Returns a new value on every call with every int index set to -1 and a default
        /// CameraImageIndex.
        /// </summary>
        public static InvestigationImageIndex Empty
        {
            get { return new InvestigationImageIndex(-1, -1, -1, -1, default(CameraImageIndex), -1, -1, -1, -1, -1, -1, -1, -1, -1, -1); }
        }
    }

    /// <summary>
    /// Exposes the same investigation object through Data for typed access and through BaseData as
    /// an IReviewObject.
    /// </summary>
    public class InvestigationTreeNode : ReviewTreeNode, IReviewItem<IReviewInvestigation>, IReviewBaseItem
    {
        private IReviewInvestigation m_Investigation;
        private bool m_IsChildInvestigation;

        /// <summary>
        /// The column texts are the name, site ID, creator name (empty when CreatedBy is null) and
        /// creation time. inv must not be null, because its members are read before the body runs.
        /// </summary>
        public InvestigationTreeNode(IReviewInvestigation inv, InvestigationImageIndex index, bool siteSubItem, bool isChildInvestigation)
            : base(inv.Name, new string[] { inv.Name, inv.SiteID, inv.CreatedBy == null ? "" : inv.CreatedBy.Name, inv.CreationTime.ToString() })
        {
            m_Investigation = inv;
            Data = inv;
            // The key is the investigation's unique ID as a string, so each investigation maps to
            // one key in the tree.
            Key = inv.UniquID.ToString();
            m_IsChildInvestigation = isChildInvestigation;
            // Investigation nodes always use the investigation icon, whichever other indices the
            // struct holds.
            LeftImageIndices = new int[] { index.InvestigationIndex };
            InitAccessibiltyObjectInReflection(typeof(InvestigationNodeAccessibileObject), this);

            if (!siteSubItem)
            {
                // Index 1 is the position of inv.SiteID in the column array passed to the base
                // constructor, so removing it shifts the creator and time columns down one place.
                SubItems.RemoveAt(1);
            }
            else
            {
                // With the site column kept, its raw site ID is replaced by the readable site name
                // looked up by resource ID.
                ISitesManagerService sitesManager = ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
                IReviewSiteInformation siteInformation = sitesManager.GetSiteInformationByResourceID(inv.SiteID);
                SubItems[1].Text = siteInformation.Name;
            }

            if (!isChildInvestigation)
            {
                // Only top-level nodes add child nodes. The children are built with
                // isChildInvestigation true, so they do not expand their own children.
                foreach (IReviewInvestigation childInvestigation in inv.ChildrenInvestigations)
                {
                    // Children get the same index struct and siteSubItem flag, so their icon and
                    // column layout match the parent's.
                    InvestigationTreeNode childNode = new InvestigationTreeNode(childInvestigation, index, siteSubItem, true);
                    Nodes.Add(childNode);
                }
            }
        }

        /// <summary>
        /// Leaves Data null and sets no columns, so BaseData and the accessibility description have
        /// no investigation until Data is assigned.
        /// </summary>
        public InvestigationTreeNode()
        {
            InitAccessibiltyObjectInReflection(typeof(InvestigationNodeAccessibileObject), this);
        }

        /// <summary>
        /// Shares its backing field with BaseData, so assigning Data also changes what BaseData
        /// returns.
        /// </summary>
        public IReviewInvestigation Data
        {
            get { return m_Investigation; }
            set { m_Investigation = value; }
        }

        public bool ISChildInvestigation
        {
            get { return m_IsChildInvestigation; }
            set { m_IsChildInvestigation = value; }
        }

        public IReviewObject BaseData
        {
            get { return m_Investigation; }
        }
    }
}
