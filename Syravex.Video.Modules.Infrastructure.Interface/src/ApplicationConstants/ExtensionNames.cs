/*
 * Defines string constants whose values repeat their constant's own name, with one exception, so
 * each text doubles as a readable key. Because they are const, each value is copied into every
 * assembly that reads it at compile time. Changing a value therefore leaves assemblies that were
 * not rebuilt holding the old text. No two constants share a value, so a key identifies exactly
 * one entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants
{
    /// <summary>
    /// List of the extension names used in the application.
    /// </summary>
    public class ExtensionNames
    {
        /// <summary>
        /// Every value in this block equals its constant name character for character. This keeps
        /// keys unique as long as names are unique, so keep that pattern when adding entries.
        /// </summary>
        public const string NextivaSiteGroupExtenstion = "NextivaSiteGroupExtenstion";
        public const string NextivaSiteInformationExtenstion = "NextivaSiteInformationExtenstion";
        public const string NextivaCameraExtenstion = "NextivaCameraExtenstion";
        public const string NextivaCameraGroupExtenstion = "NextivaCameraGroupExtenstion";
        public const string NextivaTourExtenstion = "NextivaTourExtenstion";
        public const string NextivaAlarmExtenstion = "NextivaAlarmExtenstion";
        public const string NextivaBookmarkExtenstion = "NextivaBookmarkExtenstion";
        public const string NextivaDigitalPresetExtenstion = "NextivaDigitalPresetExtenstion";
        public const string NextivaTimeZoneExtenstion = "NextivaTimeZoneExtenstion";
        public const string NextivaImageAttachmentExtenstion = "NextivaImageAttachmentExtenstion";
        public const string NextivaFileAttachmentExtenstion = "NextivaFileAttachmentExtenstion";
        public const string NextivaRecordingTaskExtenstion = "NextivaRecordingTaskExtenstion";
        public const string NextivaPrivilegeExtenstion = "NextivaPrivilegeExtenstion";
        public const string NextivaPresetExtenstion = "NextivaPresetExtenstion";
        public const string NextivaPatternExtenstion = "NextivaPatternExtenstion";
        public const string NextivaSecurityMemberExtenstion = "NextivaSecurityMemberExtenstion";
        public const string NextivaPtzStatusExtenstion = "NextivaPtzStatusExtenstion";
        /// <summary>
        /// Unlike most neighbours, this value and the two constants after the map entry carry no
        /// suffix. Keys are matched as whole strings, so callers must use the constant itself
        /// rather than build a key from a stem plus an assumed suffix.
        /// </summary>
        public const string NextivaVideoAttachment = "NextivaVideoAttachment";
        public const string NextivaMapExtenstion="NextivaMapExtenstion";
        public const string NextivaExportJob = "NextivaExportJob";
        public const string NextivaFileAuthenticationTask = "NextivaFileAuthenticationTask";

        /// <summary>
        /// The five constants from here share one leading stem and differ only in the words after
        /// it, so a prefix match on that stem alone would select all five.
        /// </summary>
        public const string NextivaInvestigationExtenstion = "NextivaInvestigationExtenstion";
        public const string NextivaInvestigationVideoAttachmentExtenstion = "NextivaInvestigationVideoAttachmentExtenstion";
        public const string NextivaInvestigationAlarmAttachmentExtenstion = "NextivaInvestigationAlarmAttachmentExtenstion";
        public const string NextivaInvestigationFileAttachmentExtenstion = "NextivaInvestigationFileAttachmentExtenstion";
        public const string NextivaInvestigationImageAttachmentExtenstion = "NextivaInvestigationImageAttachmentExtenstion";

        /// <summary>
        /// This is the only constant whose value differs from its name: the value adds a suffix the
        /// name lacks, so searching the code for the value's text will not find this member by
        /// name.
        /// </summary>
        public const string NextivaPlayer = "NextivaPlayerExtenstion"; // Used when NextivaPlayer is chosen as the player to be used by open media.
        public const string NextivaMonitorExtension = "NextivaMonitorExtension";

        public const string NextivaPlaybackControllerExtension = "NextivaPlaybackControllerExtension";

        public const string TileExtenstion = "TileExtenstion";
        public const string WorkSpaceModeNameExtenstion = "WorkSpaceModeNameExtenstion"; 
       
        /// <summary>
        /// Stands apart from the groups around it, and its value is a bare word with no shared
        /// prefix or suffix.
        /// </summary>
        public const string NeedMarking = "NeedMarking";

        //Layout Cell Extensions

        public const string CellExtension = "CellExtension";
        /// <summary>
        /// From here the cell keys come in pairs: a plain key and an overlay counterpart for image
        /// names and for images, giving four distinct keys with overlapping stems.
        /// </summary>
        public const string ImagesNamesExtension = "ImagesNamesExtension";
        public const string OverlayImagesNamesExtension = "OverlayImagesNamesExtension";
        public const string TaskExtension = "TaskExtension";
        public const string ImagesExtension = "ImagesExtension";
        public const string OverlayImagesExtension = "OverlayImagesExtension";
        public const string OverlayCaptionExtension = "OverlayCaptionExtension";
        public const string TimeZoneModeExtension = "TimeZoneModeExtension";
        /// <summary>
        /// These last two sit in the cell group but carry the long prefix and suffix used by the
        /// entity keys at the top of the class.
        /// </summary>
        public const string NextivaActivityDetectionTaskExtenstion = "NextivaActivityDetectionTaskExtenstion";
        public const string NextivaActivitySummaryTaskExtenstion = "NextivaActivitySummaryTaskExtenstion";

    }
}
