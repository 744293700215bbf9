using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// One privilege of the tree below: its ID is fixed, so client and server name the same right.
    /// </summary>
    internal sealed class PrivilegeInfo : IPrivilege
    {
        internal PrivilegeInfo(string uniqueID, string name, bool isComponentPrivilege)
        {
            UniqueID = uniqueID;
            Name = name;
            IsComponentPrivilege = isComponentPrivilege;
        }

        /// <summary>The privilege's unique ID.</summary>
        public string UniqueID { get; private set; }

        /// <summary>The privilege's name.</summary>
        public string Name { get; private set; }

        /// <summary>True when the privilege applies per component (camera, monitor...).</summary>
        public bool IsComponentPrivilege { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The privileges the site's security knows, as a tree: applications, components and operations.
    /// Each node is one shared instance.
    /// </summary>
    public static class PrivilegeTypes
    {
        /// <summary>The applications a user may run.</summary>
        public static class Applications
        {
            /// <summary>The applications of the product.</summary>
            public static class NextivaApplications
            {
                /// <summary>The review (client) application.</summary>
                public static readonly IPrivilege Review = new PrivilegeInfo("b0477afc-9506-4c3a-a456-81cfda900525", "Review", false);
            }
        }

        /// <summary>The component privileges: granted per camera, monitor, map...</summary>
        public static class Components
        {
            /// <summary>Cameras.</summary>
            public static readonly IPrivilege Camera = new PrivilegeInfo("81e08546-1ac2-4564-a9fa-569f011c858a", "Camera", true);
            /// <summary>Maps.</summary>
            public static readonly IPrivilege Map = new PrivilegeInfo("8dd71fcc-9a51-48ba-8fcb-791c306976fc", "Map", true);
            /// <summary>Monitors.</summary>
            public static readonly IPrivilege Monitor = new PrivilegeInfo("16b637a2-1fd7-4496-a7fe-f65cfeae9c86", "Monitor", true);
            /// <summary>Output relays.</summary>
            public static readonly IPrivilege OutputRelay = new PrivilegeInfo("280b6c49-eabd-4647-8c23-aebd0d0f496c", "Output Relay", true);
            /// <summary>Salvos.</summary>
            public static readonly IPrivilege Salvo = new PrivilegeInfo("3469c7de-1e05-4f59-a645-16cb7368e342", "Salvo", true);
            /// <summary>Sites.</summary>
            public static readonly IPrivilege Sites = new PrivilegeInfo("9b341a76-938a-4875-ba1f-0202948850ad", "Sites", true);
            /// <summary>Tours.</summary>
            public static readonly IPrivilege Tour = new PrivilegeInfo("65ba96ca-3e90-40f1-aa59-5bcffaee6df4", "Tour", true);
        }

        /// <summary>The operation privileges.</summary>
        public static class Operations
        {
            /// <summary>Operations of administrators.</summary>
            public static class AdministratorOperations
            {
                /// <summary>Changing the system's configuration.</summary>
                public static readonly IPrivilege SystemConfiguration = new PrivilegeInfo("d57d29dd-b6cb-454d-b016-520eeb7be7c3", "System Configuration", false);
                /// <summary>Administering several sites.</summary>
                public static readonly IPrivilege MultiSiteAdministration = new PrivilegeInfo("8704bec0-d3c6-4f84-a91b-4e6bf2f3bc38", "Multi-Site Administration", false);
            }

            /// <summary>Operations only the review application offers.</summary>
            public static class ReviewSpecificOperations
            {
                /// <summary>Managing the alarm subscriptions.</summary>
                public static readonly IPrivilege AlarmSubscriptionManagement = new PrivilegeInfo("7329ff95-557e-431a-9834-4e11b00ac837", "Alarm Subscription Management", false);
                /// <summary>Being driven remotely.</summary>
                public static readonly IPrivilege RemoteControl = new PrivilegeInfo("3e828611-8b33-4635-ae99-3bdd35d6ef6b", "Remote Control", false);
            }

            /// <summary>Operations of users.</summary>
            public static class UserOperations
            {
                /// <summary>Alarms history.</summary>
                public static readonly IPrivilege AlarmHistory = new PrivilegeInfo("ea2d5df9-8441-4d05-b735-95cc5c7e6cf0", "Alarms History", false);
                /// <summary>Bookmarks.</summary>
                public static readonly IPrivilege BookmarkManagement = new PrivilegeInfo("fb6029ce-aa3b-464e-aae7-a7f33135df28", "Bookmark Management", false);
                /// <summary>Camera groups.</summary>
                public static readonly IPrivilege CameraGroupManagement = new PrivilegeInfo("a3b601d5-64a3-4217-88f2-1fb44f88b0b5", "Camera Group Management", false);
                /// <summary>Face finder.</summary>
                public static readonly IPrivilege FaceFinder = new PrivilegeInfo("eaeaf1cb-5aa3-4385-8a48-76f7d2518373", "Face Finder", false);
                /// <summary>Generic extension plug-ins.</summary>
                public static readonly IPrivilege GenericExtensionPlugins = new PrivilegeInfo("2ad0e28e-e458-456d-8904-9288ad0bfd9f", "Generic Extension Plugins", false);
                /// <summary>Still images.</summary>
                public static readonly IPrivilege GetStillImage = new PrivilegeInfo("0a072be3-e45a-48a3-b4ea-4c97b25aadec", "Get Still Image", false);
                /// <summary>Investigations.</summary>
                public static readonly IPrivilege InvestigationManagement = new PrivilegeInfo("244146de-2ea3-43c0-81cf-1be80926c913", "Investigation Management", false);
                /// <summary>Live video.</summary>
                public static readonly IPrivilege LiveVideo = new PrivilegeInfo("3bfeba84-de69-44ad-af21-f985b42688b0", "Live Video", false);
                /// <summary>PTZ camera configuration.</summary>
                public static readonly IPrivilege PtzCameraConfiguration = new PrivilegeInfo("7ca0ff8e-4ea3-43a9-9c8d-10c3c739ff1b", "Ptz Camera Configuration", false);
                /// <summary>PTZ control.</summary>
                public static readonly IPrivilege PtzControl = new PrivilegeInfo("fcbc2178-4b1d-491d-aa7b-e70a2824db02", "Ptz Control", false);
                /// <summary>PTZ lock.</summary>
                public static readonly IPrivilege PtzLock = new PrivilegeInfo("130df44e-29fd-4242-ab0f-a87b737a3a50", "Ptz Lock", false);
                /// <summary>Recorded video.</summary>
                public static readonly IPrivilege RecordedVideo = new PrivilegeInfo("f7c7571c-94b3-4fa3-8c7f-8f3b473e4fc3", "Recorded Video", false);
                /// <summary>Remote viewing access.</summary>
                public static readonly IPrivilege RemoteViewingAccess = new PrivilegeInfo("826007ba-2668-47d6-a9b1-bbed5fabe588", "Remote Viewing Access", false);
                /// <summary>Renaming cameras.</summary>
                public static readonly IPrivilege RenameCamera = new PrivilegeInfo("2eb87f70-bb86-4372-bcbc-1c157dd285c8", "Rename Camera", false);

                /// <summary>The export operations.</summary>
                public static class ExportOperations
                {
                    /// <summary>Exporting video at all.</summary>
                    public static readonly IPrivilege ExportVideo = new PrivilegeInfo("81abe6e7-fc15-479d-9d8b-f492710fb27b", "Export Video", false);
                    /// <summary>Exporting to a hard drive.</summary>
                    public static readonly IPrivilege AllowExportToHardDrive = new PrivilegeInfo("98a1e8b5-2d50-45c6-8b85-f9b9a28f8f54", "Allow Export To Hard Drive", false);
                    /// <summary>Exporting to a removable device.</summary>
                    public static readonly IPrivilege AllowExportToRemovableDevice = new PrivilegeInfo("60fa7b05-89c7-447f-abcb-42d937cffc86", "Allow Export To Removable Device", false);
                }
            }
        }
    }

    /// <summary>
    /// A parameter a privilege carries (a priority, a bandwidth...).
    /// </summary>
    [ComVisible(true)]
    public interface IPrivilegeParameter
    {
        /// <summary>The parameter's unique ID.</summary>
        string UniqueID { get; }

        /// <summary>The parameter's name.</summary>
        string Name { get; }
    }

    internal sealed class PrivilegeParameterInfo : IPrivilegeParameter
    {
        internal PrivilegeParameterInfo(string uniqueID, string name)
        {
            UniqueID = uniqueID;
            Name = name;
        }

        public string UniqueID { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The privilege parameters the site's security knows, by the privilege they belong to.
    /// </summary>
    public static class PrivilegeParameterTypes
    {
        /// <summary>Parameters of the PTZ control privilege.</summary>
        public static class PtzControl
        {
            /// <summary>The user's PTZ priority: a higher one takes the camera from a lower one.</summary>
            public static readonly IPrivilegeParameter PriorityLevel = new PrivilegeParameterInfo("27247af2-3fb1-4d33-a48d-3c5b447316a3", "Priority Level");
        }

        /// <summary>Parameters of the remote viewing access privilege.</summary>
        public static class RemoteViewingAccess
        {
            /// <summary>The user's remote viewing priority.</summary>
            public static readonly IPrivilegeParameter Priority = new PrivilegeParameterInfo("260c9dd7-3094-42fe-bc24-0e2e31bc94d1", "Priority");
            /// <summary>The most bandwidth the user's remote viewing may take.</summary>
            public static readonly IPrivilegeParameter MaximumBandwidth = new PrivilegeParameterInfo("ffa5acf4-59bf-44f0-a83b-5b1e5f61e13e", "Maximum Bandwidth");
        }
    }

    /// <summary>
    /// The site's privileges as they apply to the logged-in user (got by GetObject).
    /// </summary>
    [ComVisible(true)]
    public interface IPrivilegeManager : IManager
    {
        /// <summary>The logged-in user's value of the parameter.</summary>
        object GetPrivilegeParameterValue(IPrivilegeParameter parameter);
    }
}
