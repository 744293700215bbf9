/*
 * Registers the skin images that the investigation module's tree and list views draw from, then
 * creates the module's views and places each one in a named workspace. InitTreesImages fetches
 * every image through SkinManager.Instance and adds the same 24 images, in the same order, to four
 * view services. It keeps only the numbers returned by the sites tree service, storing them in
 * m_InvestigationImageIndex, with the camera entries grouped in a CameraImageIndex.
 * m_TreeSiteImages gets fixed numbers instead. AddViews creates seven views through
 * WorkItem.SmartParts, shows each in a workspace looked up by name, and keeps six of them in
 * fields.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.Services;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : WorkItemController
    {
        /// <summary>
        /// Each image is fetched with SkinManager.Instance.GetImage and registered under its own
        /// file name as the key. The four service fields are dereferenced with no null check, so
        /// all four must be assigned before this runs. The call sequence inside each block sets the
        /// position each image takes in that service's list.
        /// </summary>
        private void InitTreesImages()
        {
            // m_TreeSiteImages gets the hard-coded values 0, 1 and 2 rather than anything returned
            // by AddResource. With zero-based numbering these are the first three registrations in
            // every list below: SiteGroup.png, site.png and siteDisconnected.png. Those three
            // images must stay first, and in that order.
            m_TreeSiteImages = SiteImageIndex.Empty;
            m_TreeSiteImages.SiteGroupIndex = 0;
            m_TreeSiteImages.ConnectedIndex = 1;
            m_TreeSiteImages.DisconnectedIndex = 2;
            // Unlike m_TreeSiteImages, every field of m_InvestigationImageIndex takes the value
            // that AddResource returns from the sites tree service. Only that service's numbers
            // are recorded anywhere in this method.
            m_InvestigationImageIndex = InvestigationImageIndex.Empty;
            m_InvestigationImageIndex.SiteGroupIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");
            m_InvestigationImageIndex.ConnectedIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
            m_InvestigationImageIndex.DisconnectedIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
            // The four alarm attachment levels map to three files differently from how their names
            // read. Low uses Alarm_Low.png and medium uses Alarm.png. High uses
            // Alarm_Nem_High.png, while critical uses Alarm_High.png.
            m_InvestigationImageIndex.LowAlarmAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Alarm_Low.png"), "Alarm_Low.png");
            m_InvestigationImageIndex.MediumAlarmAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Alarm.png"), "Alarm.png");
            m_InvestigationImageIndex.HighAlarmAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Alarm_Nem_High.png"), "Alarm_Nem_High.png");
            m_InvestigationImageIndex.CriticalAlarmAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Alarm_High.png"), "Alarm_High.png");
            m_InvestigationImageIndex.FileAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("FileTree.png"), "FileTree.png");
            m_InvestigationImageIndex.ImageAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("ImageTree.png"), "ImageTree.png");
            m_InvestigationImageIndex.InvestigationIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("InvestigationTree.png"), "InvestigationTree.png");
            m_InvestigationImageIndex.ReceiptAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("ReceiptTree.png"), "ReceiptTree.png");
            // The camera and camera-group images are gathered in a local CameraImageIndex first.
            // They are attached to m_InvestigationImageIndex.CameraIndex only once all eleven
            // fields are filled.
            CameraImageIndex camIndex = CameraImageIndex.Empty;
            // The eleven camera entries cover fixed, PTZ and audio variants, their offline forms
            // and the two group-folder images. All of them go in as one contiguous run, and the
            // later lists repeat that run in the same order.
            camIndex.FixedCameraIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
            camIndex.FixedAudioCameraIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
            camIndex.PtzCameraIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
            camIndex.PtzAudioIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
            camIndex.FixedOfflineCamera = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
            camIndex.PtzOfflineIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
            camIndex.CameraGroupIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
            camIndex.CameraGroupErrorIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
            camIndex.FixedImmervisionCameraIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
            camIndex.FixedOfflineImmervisionCamera = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
            camIndex.FixedAudioImmervisionCameraIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            // FaceCamera.png is registered after the camera run and before PresetImage.png. This
            // is the 23rd of the 24 entries, and every list below repeats that position.
            m_InvestigationImageIndex.FaceCropAttachmentIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("FaceCamera.png"), "FaceCamera.png");
            // This assignment comes after every camera field has been set, so CameraIndex receives
            // the complete set of camera positions.
            m_InvestigationImageIndex.CameraIndex = camIndex;
            // PresetImage.png is the last of the 24 registrations with the sites tree service. The
            // three lists that follow also end with it.
            m_InvestigationImageIndex.DigitalPresetIndex = m_InvestigationSitesTreeViewService.AddResource(SkinManager.Instance.GetImage("PresetImage.png"), "PresetImage.png");

            // The top search-result tree gets the same 24 images in exactly the sites-tree order,
            // and the return values are dropped. Its positions match the ones recorded above only
            // while the sequences stay identical. Any image added, removed or moved in the first
            // block must be mirrored here, in the bottom tree and in the list view.
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Alarm_Low.png"), "Alarm_Low.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Alarm.png"), "Alarm.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Alarm_Nem_High.png"), "Alarm_Nem_High.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Alarm_High.png"), "Alarm_High.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("FileTree.png"), "FileTree.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("ImageTree.png"), "ImageTree.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("InvestigationTree.png"), "InvestigationTree.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("ReceiptTree.png"), "ReceiptTree.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("FaceCamera.png"), "FaceCamera.png");
            m_InvestigationSearchResultTopTreeService.AddResource(SkinManager.Instance.GetImage("PresetImage.png"), "PresetImage.png");

            // This is the same 24-image sequence for the bottom search-result tree, with return
            // values ignored. When editing, compare it entry by entry with the top-tree block and
            // the sites-tree block.
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Alarm_Low.png"), "Alarm_Low.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Alarm.png"), "Alarm.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Alarm_Nem_High.png"), "Alarm_Nem_High.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Alarm_High.png"), "Alarm_High.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("FileTree.png"), "FileTree.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("ImageTree.png"), "ImageTree.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("InvestigationTree.png"), "InvestigationTree.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("ReceiptTree.png"), "ReceiptTree.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("FaceCamera.png"), "FaceCamera.png");
            m_InvestigationSearchResultBottomTreeService.AddResource(SkinManager.Instance.GetImage("PresetImage.png"), "PresetImage.png");

            // The list view service receives the identical sequence as well. It is the fourth and
            // last list filled, ending with FaceCamera.png and PresetImage.png, as the others do.
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Alarm_Low.png"), "Alarm_Low.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Alarm.png"), "Alarm.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Alarm_Nem_High.png"), "Alarm_Nem_High.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Alarm_High.png"), "Alarm_High.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("FileTree.png"), "FileTree.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("ImageTree.png"), "ImageTree.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("InvestigationTree.png"), "InvestigationTree.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("ReceiptTree.png"), "ReceiptTree.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("FaceCamera.png"), "FaceCamera.png");
            m_InvestigationListViewService.AddResource(SkinManager.Instance.GetImage("PresetImage.png"), "PresetImage.png");
        }

        /// <summary>
        /// Each view is created as a smart part of this WorkItem under a string ID and then shown
        /// in a workspace fetched from WorkItem.Workspaces by name. Six of the seven views are kept
        /// in fields. The mode selector view is held only in a local, but it stays reachable
        /// through WorkItem.SmartParts under its ID.
        /// </summary>
        private void AddViews()
        {
            // AddNew builds the view and adds it to WorkItem.SmartParts under the ID
            // "InvestigationPaneView". The reference is also kept in m_InvestigationPaneView.
            m_InvestigationPaneView = WorkItem.SmartParts.AddNew<InvestigationPaneView>("InvestigationPaneView");
            // The pane view is shown in LeftMainWorkSpace before any other workspace is looked up.
            // Each later Workspaces lookup needs its workspace registered in this WorkItem by the
            // time that line runs. Keep the creation and show order when adding or moving views.
            WorkItem.Workspaces["LeftMainWorkSpace"].Show(m_InvestigationPaneView);

            // Mode selector panel
            InvestigationModeSelectorView viewInvestigationModeSelectorView = WorkItem.SmartParts.AddNew<InvestigationModeSelectorView>("InvestigationModeSelectorView");
            // The mode selector's reference goes out of scope when this method ends. To reach it
            // later, look it up in WorkItem.SmartParts under "InvestigationModeSelectorView".
            WorkItem.Workspaces["InvestigationModeSelectorWorkspace"].Show(viewInvestigationModeSelectorView);

            // Details panel
            m_InvestigationDetailsView = WorkItem.SmartParts.AddNew<InvestigationDetailsView>("InvestigationDetailsView");
            // The details view is kept in m_InvestigationDetailsView and shown in
            // InvestigationDetailsWorkspace, which no other view in this method uses.
            WorkItem.Workspaces["InvestigationDetailsWorkspace"].Show(m_InvestigationDetailsView);

            // Search panel
            m_InvestigationSearchPaneView = WorkItem.SmartParts.AddNew<InvestigationSearchPaneView>("InvestigationSearchPaneView");
            // The search pane is shown in InvestigationPaneMainWorkspace. That same workspace
            // receives the view pane at the end of this method.
            WorkItem.Workspaces["InvestigationPaneMainWorkspace"].Show(m_InvestigationSearchPaneView);

            // Search results panel
            m_InvestigationSearchResultsView = WorkItem.SmartParts.AddNew<InvestigationSearchResultsView>("InvestigationSearchResultsView");
            // InvestigationSearchPaneViewWorkspace is looked up only after the search pane view
            // has been added and shown. Moving this step above the search pane would change the
            // order in which the workspaces are requested.
            WorkItem.Workspaces["InvestigationSearchPaneViewWorkspace"].Show(m_InvestigationSearchResultsView);

            // Search view
            m_InvestigationSearchView = WorkItem.SmartParts.AddNew<InvestigationSearchView>("InvestigationSearchView");
            // The search view goes to InvestigationSearchResultsTopWorkspace, which is requested
            // only after the search results view has been added and shown.
            WorkItem.Workspaces["InvestigationSearchResultsTopWorkspace"].Show(m_InvestigationSearchView);

            // View panel
            m_InvestigationViewPaneView = WorkItem.SmartParts.AddNew<InvestigationViewPaneView>("InvestigationViewPaneView");
            // This is the second view shown in InvestigationPaneMainWorkspace, after the search
            // pane view. Which of the two is displayed afterwards depends on how that workspace
            // handles a repeated Show. Both views remain registered in WorkItem.SmartParts.
            WorkItem.Workspaces["InvestigationPaneMainWorkspace"].Show(m_InvestigationViewPaneView);

        }

    }
}
