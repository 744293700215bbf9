/*
 * Reads and changes the camera group tree through DataAccessBase's CallReader, CallWriter and
 * CallGetScalar. Every lookup appends its own WHERE clause to SelectGroups and hands the rows to
 * Read, which maps each row to a CameraGroupBusinessObject in groupid order. UpdateCameraGroup
 * runs its rename, optional move and member changes inside one transaction context, and marks it
 * Completed only after every write has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The site's camera groups: a tree of groups under one root group, each holding cameras.
    /// </summary>
    public class CameraGroup : DataAccessBase, ICameraGroup
    {
        // A group's child count is the number of its child groups and of its cameras.
        private const string SelectGroups =
            "SELECT g.groupid, g.parentgroupid, g.groupname, " +
            "(SELECT COUNT(*) FROM cameragroups c WHERE c.parentgroupid = g.groupid) + " +
            "(SELECT COUNT(*) FROM cameragroupmembers m WHERE m.groupid = g.groupid) AS childcount FROM cameragroups g";

        /// <summary>
        /// A store working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public CameraGroup(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <inheritdoc/>
        public List<CameraGroupBusinessObject> GetRootCameraGroupsBO()
        {
            // Roots are the groups whose parent is null; more than one can exist, and the list is
            // empty when there are none.
            return Read(" WHERE g.parentgroupid IS NULL", null);
        }

        /// <inheritdoc/>
        public List<CameraGroupBusinessObject> GetCameraGroupsByNameBO(string name)
        {
            return Read(" WHERE g.groupname = @name", new ArrayList { new SyravexSqlParameter("@name", name) });
        }

        /// <inheritdoc/>
        public CameraGroupBusinessObject GetCameraGroupByResourceIDBO(int resourceID)
        {
            List<CameraGroupBusinessObject> groups = Read(" WHERE g.groupid = @groupid", new ArrayList { new SyravexSqlParameter("@groupid", resourceID) });
            // groupid is matched exactly, so at most one row is expected; when there is none the
            // result is null rather than an exception.
            return groups.Count > 0 ? groups[0] : null;
        }

        /// <inheritdoc/>
        public List<CameraGroupBusinessObject> GetCameraGroupsByCameraResourceIDBO(int cameraResourceID)
        {
            // A camera placed in several groups yields each of those groups once, since the IN
            // subquery filters groups rather than joining member rows.
            return Read(" WHERE g.groupid IN (SELECT m.groupid FROM cameragroupmembers m WHERE m.camid = @camid)",
                new ArrayList { new SyravexSqlParameter("@camid", cameraResourceID) });
        }

        /// <inheritdoc/>
        public List<CameraGroupBusinessObject> GetChildCameraGroupsBO(int parentID)
        {
            return Read(" WHERE g.parentgroupid = @parentid", new ArrayList { new SyravexSqlParameter("@parentid", parentID) });
        }

        /// <inheritdoc/>
        public int UpdateCameraGroup(int groupID, int newParentID, string name, ArrayList addedCameraIDs, ArrayList removedCameraIDs)
        {
            using (TransactionContext context = BeginTransactionContext())
            {
                CallWriter("UPDATE cameragroups SET groupname = @name WHERE groupid = @groupid",
                    new ArrayList { new SyravexSqlParameter("@name", name), new SyravexSqlParameter("@groupid", groupID) });
                // -1 means keep the current parent, so this method can move a group under another
                // group but never turn it into a root.
                if (newParentID != -1)
                {
                    CallWriter("UPDATE cameragroups SET parentgroupid = @parentid WHERE groupid = @groupid",
                        new ArrayList { new SyravexSqlParameter("@parentid", newParentID), new SyravexSqlParameter("@groupid", groupID) });
                }
                // Removals run before additions, so a camera listed in both ends up a member:
                // removed [5] and added [5] delete its row and then insert it again.
                foreach (object cameraID in removedCameraIDs)
                {
                    CallWriter("DELETE FROM cameragroupmembers WHERE groupid = @groupid AND camid = @camid",
                        new ArrayList { new SyravexSqlParameter("@groupid", groupID), new SyravexSqlParameter("@camid", cameraID) });
                }
                foreach (object cameraID in addedCameraIDs)
                {
                    // The NOT EXISTS guard makes adding a camera that is already a member insert
                    // nothing instead of a duplicate row.
                    CallWriter("INSERT INTO cameragroupmembers (groupid, camid) SELECT @groupid, @camid " +
                        "WHERE NOT EXISTS (SELECT 1 FROM cameragroupmembers WHERE groupid = @groupid AND camid = @camid)",
                        new ArrayList { new SyravexSqlParameter("@groupid", groupID), new SyravexSqlParameter("@camid", cameraID) });
                }
                // Reached only when no write threw, so a failure part way through leaves Completed
                // false.
                context.Completed = true;
            }
            // Returns the group ID passed in, not a count of changed rows.
            return groupID;
        }

        /// <inheritdoc/>
        public bool IsDefaultNextivaCameraGroup(int groupID)
        {
            // An unknown group counts 0 and gives false, the same as a group that exists but is
            // not the default.
            return Convert.ToInt32(CallGetScalar("SELECT COUNT(*) FROM cameragroups WHERE groupid = @groupid AND isdefault = @isdefault",
                new ArrayList { new SyravexSqlParameter("@groupid", groupID), new SyravexSqlParameter("@isdefault", true) })) > 0;
        }

        /// <inheritdoc/>
        public bool IsRootNextivaCameraGroup(int groupID)
        {
            return Convert.ToInt32(CallGetScalar("SELECT COUNT(*) FROM cameragroups WHERE groupid = @groupid AND parentgroupid IS NULL",
                new ArrayList { new SyravexSqlParameter("@groupid", groupID) })) > 0;
        }

        private List<CameraGroupBusinessObject> Read(string where, IList sqlparams)
        {
            List<CameraGroupBusinessObject> groups = new List<CameraGroupBusinessObject>();
            // ORDER BY is appended after the caller's clause, so where must begin with a space and
            // hold no ORDER BY of its own; sqlparams is null for the root query, which has no
            // parameters.
            DataSet ds = CallReader(new DataSet(), SelectGroups + where + " ORDER BY g.groupid", sqlparams);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // ParentGroupID stays null for a root; childcount adds subgroups and member
                // cameras, e.g. 2 subgroups and 3 cameras give 5.
                groups.Add(new CameraGroupBusinessObject
                {
                    GroupID = Convert.ToInt32(row["groupid"]),
                    ParentGroupID = row.IsNull("parentgroupid") ? (int?)null : Convert.ToInt32(row["parentgroupid"]),
                    Name = (string)row["groupname"],
                    GroupChildCount = Convert.ToInt32(row["childcount"])
                });
            }
            return groups;
        }
    }
}
