using System;

namespace Syravex.VideoSolutions.Security.ACL
{
    /// <summary>
    /// The operation privileges the server checks in the access control lists, by the IDs the
    /// privileges are stored under (the same IDs as the client SDK's privilege types).
    /// </summary>
    public static partial class ACLPrivilegeTypes
    {
        /// <summary>Operations.</summary>
        public static class Operations
        {
            /// <summary>Operations of users.</summary>
            public static class UserOperations
            {
                /// <summary>Bookmarks.</summary>
                public static readonly Guid BookmarkManagement = new Guid("fb6029ce-aa3b-464e-aae7-a7f33135df28");
                /// <summary>Camera groups.</summary>
                public static readonly Guid CameraGroupManagement = new Guid("a3b601d5-64a3-4217-88f2-1fb44f88b0b5");
                /// <summary>Recorded video.</summary>
                public static readonly Guid RecordedVideo = new Guid("f7c7571c-94b3-4fa3-8c7f-8f3b473e4fc3");
            }
        }
    }
}
