/*
 * String names under which workspaces are registered and looked up, for example by
 * WorkItemController through WorkItem.Workspaces[name]. Each value equals its field name except in
 * six cases: ViewWorkSpace, DesignationWorkSpace, TrackingWorkSpace and the three Tile deck
 * workspaces. Lookups match the exact string, so changing a value breaks every place that
 * registered or looks up the old one. Because these are const, their values are compiled into each
 * assembly that uses them, so a change needs those assemblies rebuilt.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
	public class WorkspaceNames
	{		
		public const string LayoutWorkspace	= "LayoutWorkspace";
		public const string ModalWindows	= "ModalWindows";
		public const string LeftWorkspace = "LeftWorkspace";
		public const string RightWorkspace = "RightWorkspace";
		public const string DefaultWorkspace = "DefaultWorkspace";

		/// <summary>
		/// ViewWorkSpace's value "Default" differs from DefaultWorkspace's value
		/// "DefaultWorkspace", so the two name different workspaces.
		/// </summary>
		public const string ViewWorkSpace			     = "Default";
		public const string DesignationWorkSpace	     = "Designation";
		/// <summary>
		/// TrackingWorkSpace ("Tracking") and TrackingWorksSpaceName further down are distinct keys
		/// despite their similar names.
		/// </summary>
		public const string TrackingWorkSpace	       = "Tracking";

        /// <summary>
        /// Two separate keys; the AutoDispose variant is a different workspace name, not an option
        /// of the first.
        /// </summary>
        public const string ExtendedModalWindow = "ExtendedModalWindow";
        public const string ExtendedModalWindowAutoDispose = "ExtendedModalWindowAutoDispose";

		public const string MainWorkSpace									= "MainWorkSpace";
		public const string MainBottomWorkSpace						= "MainBottomWorkSpace";

		public const string InnerTopMainWorkspace					= "InnerTopMainWorkspace";
		public const string TopToolBarWorkSpace						= "TopToolBarWorkSpace";
		public const string ViewLeftBottomWorkSpace				= "ViewLeftBottomWorkSpace";

		public const string ViewLeftMainWorkSpace					= "ViewLeftMainWorkSpace";
		public const string TabWorkSpace									= "TabWorkSpace";
		public const string ViewLeftTopWorkSpace					= "ViewLeftTopWorkSpace";
		public const string LeftMainWorkSpace							= "LeftMainWorkSpace";

		// Investigation Tab
		public const string InvestigationPaneMainWorkspace						= "InvestigationPaneMainWorkspace";
		public const string InvestigationDetailsWorkspace							= "InvestigationDetailsWorkspace";
		public const string InvestigationModeSelectorWorkspace				= "InvestigationModeSelectorWorkspace";
		public const string InvestigationViewPaneViewTopWorkspace			= "InvestigationViewPaneViewTopWorkspace";
		public const string InvestigationViewPaneViewCenterWorkspace	= "InvestigationViewPaneViewCenterWorkspace";
		public const string InvestigationViewPaneViewBottomWorkspace	= "InvestigationViewPaneViewBottomWorkspace";

		public const string InvestigationSearchPaneViewWorkspace			= "InvestigationSearchPaneViewWorkspace";
		public const string InvestigationSearchResultsTopWorkspace		= "InvestigationSearchResultsTopWorkspace";
		public const string InvestigationSearchResultsBottomWorkspace = "InvestigationSearchResultsBottomWorkspace";

		public const string InvestigationNavigationWorkspace					= "InvestigationNavigationWorkspace";
		
		public const string FaceFinderQueryWorkspace						    = "FaceFinderQueryWorkspace";
		public const string FaceFinderCameraTreeWorkspace						= "FaceFinderCameraTreeWorkspace";
		
		public const string AttachmentDetailsWorkSpace              = "AttachmentDetailsWorkSpace";

	  public const string InvestigationAttachmentsWorkspace				      = "InvestigationAttachmentsWorkspace";
		public const string InvestigationAttachmentsRadioButtonZoneWorkspace	= "InvestigationAttachmentsRadioButtonZoneWorkspace";

		//Live Tab
		public const string LiveMainCenter							= "LiveMainCenter";
		public const string LiveMainTop									= "LiveMainTop";

		//Recorded Tab
		public const string RecordedMainCenter						= "RecordedMainCenter";
		public const string RecordedMainTop								= "RecordedMainTop";
		public const string RecordedViewTopZone				= "RecordedViewTopZone";
		public const string RecordedViewMiddleZone			= "RecordedViewMiddleZone";
		public const string RecordedViewBottomZone			= "RecordedViewBottomZone";

		// Tile Tab 
		public const string TileTopWorkspace		    = "topDeckWorkspace";
		public const string TileBottomWorkspace	      = "bottomDeckWorkspace";
		public const string TileMiddleWorkspace		  = "middleDeckWorkspace";
		public const string RecordedDialogZoneWorkSpace = "RecordedDialogZoneWorkSpace";
		public const string TearOffWindowWorkspace	  = "TearOffWindowWorkspace";
    
 		/// <summary>
 		/// TileTopZone, TileMiddleZone and TileBottomZone are keys separate from the Tile deck
 		/// workspace names above.
 		/// </summary>
 		public const string TileMainWorkSpace           = "TileMainWorkSpace";
		public const string TileTopZone                 = "TileTopZone";
		public const string TileMiddleZone              = "TileMiddleZone";
		public const string TileBottomZone              = "TileBottomZone";
        /// <summary>
        /// The investigation export keys are strings distinct from the plain export keys, so the
        /// two register as separate workspaces.
        /// </summary>
        public const string ExportDialogZoneWorkSpace   = "ExportDialogZoneWorkSpace";
        public const string ExportPendingDialogZoneWorkSpace = "ExportPendingDialogZoneWorkSpace";
        public const string ExportServerSideCheckBoxWorkSpace = "ExportServerSideCheckBoxWorkSpace";
        public const string InvestigationExportDialogZoneWorkSpace = "InvestigationExportDialogZoneWorkSpace";
        public const string InvestigationExportServerSideCheckBoxWorkSpace = "InvestigationExportServerSideCheckBoxWorkSpace";
		
		//Designation Tab
		public const string DesignationPaneMainWorkspace					  = "DesignationPaneMainWorkspace";

		//Tracking Tab
		public const string TrackingPaneTopWorkspace					        = "TrackingPaneTopWorkspace";
		public const string TrackingPaneBottomWorkspace					      = "TrackingPaneBottomWorkspace";
		public const string TrackingPaneDetailsWorkspace				      = "TrackingPaneDetailsWorkspace";
		public const string TrackingPaneNavigationWorkspace				      = "TrackingPaneNavigationWorkspace";
		public const string TrackingPaneMainWorkspace					        = "TrackingPaneMainWorkspace";

	  /// <summary>
	  /// Spelled "WorksSpace"; the value matches the field name exactly, so any raw-string
	  /// reference must use this spelling.
	  /// </summary>
	  public const string TrackingWorksSpaceName		                = "TrackingWorksSpaceName";
		
		
		//Exported Media Tab
		public const string ExportedMediaPaneMainWorkspace                      = "ExportedMediaPaneMainWorkspace";
		

		
	}
}
