using System;
using System.Collections;
using System.Collections.Generic;

namespace Syravex.Video.Data.DataAccessInterfaces
{
    /// <summary>
    /// The kinds of security entities the privileges are defined for.
    /// </summary>
    public enum SecurityEntityType
    {
        /// <summary>No particular kind: the defaults.</summary>
        Default = 0,
        /// <summary>A user.</summary>
        USER = 1,
        /// <summary>A group of users.</summary>
        GROUP = 2,
        /// <summary>A keyboard.</summary>
        KEYBOARD = 3,
    }

    /// <summary>
    /// A camera group as the data layer returns it.
    /// </summary>
    [Serializable]
    public class CameraGroupBusinessObject
    {
        /// <summary>The group's ID.</summary>
        public int GroupID { get; set; }

        /// <summary>The parent group's ID; null for the root group.</summary>
        public int? ParentGroupID { get; set; }

        /// <summary>The group's name.</summary>
        public string Name { get; set; }

        /// <summary>The number of child groups and cameras.</summary>
        public int GroupChildCount { get; set; }
    }

    /// <summary>
    /// The site's camera groups in the database.
    /// </summary>
    public interface ICameraGroup
    {
        /// <summary>The groups that have no parent.</summary>
        List<CameraGroupBusinessObject> GetRootCameraGroupsBO();

        /// <summary>The groups named <paramref name="name"/>.</summary>
        List<CameraGroupBusinessObject> GetCameraGroupsByNameBO(string name);

        /// <summary>The group <paramref name="resourceID"/>; null when there is none.</summary>
        CameraGroupBusinessObject GetCameraGroupByResourceIDBO(int resourceID);

        /// <summary>The groups the camera <paramref name="cameraResourceID"/> belongs to.</summary>
        List<CameraGroupBusinessObject> GetCameraGroupsByCameraResourceIDBO(int cameraResourceID);

        /// <summary>The groups directly under the group <paramref name="parentID"/>.</summary>
        List<CameraGroupBusinessObject> GetChildCameraGroupsBO(int parentID);

        /// <summary>
        /// Renames the group, moves it under <paramref name="newParentID"/> (-1: leaves it where it
        /// is) and adds and removes the cameras whose IDs the lists hold; returns the group's ID.
        /// </summary>
        int UpdateCameraGroup(int groupID, int newParentID, string name, ArrayList addedCameraIDs, ArrayList removedCameraIDs);

        /// <summary>Whether the group is one of the default groups the system makes.</summary>
        bool IsDefaultNextivaCameraGroup(int groupID);

        /// <summary>Whether the group is the root group.</summary>
        bool IsRootNextivaCameraGroup(int groupID);
    }

    /// <summary>
    /// Removes the site's data that is past its retention.
    /// </summary>
    public interface IDatabaseGrooming
    {
        /// <summary>Removes the bookmarks past their retention; returns how many.</summary>
        int GroomBookmarks();

        /// <summary>Removes the investigations past their retention; returns how many.</summary>
        int GroomInvestigations();

        /// <summary>
        /// Removes at most <paramref name="itemsToProcess"/> of the oldest audit entries beyond the
        /// newest <paramref name="threshold"/>, or past the audit retention time; returns how many.
        /// </summary>
        int GroomAudits(int threshold, int itemsToProcess);
    }
}
