// Stand-in for the site's server: the site's database holds what the server's own managers read
// (users and their privileges, cameras, camera groups, tours, salvos, maps); the stand-in writes its data file's
// share of it there when it starts.
using System;
using System.Collections;
using System.Xml.Linq;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Security.ACL;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// Replaces the users, privileges, cameras, camera groups, tours, salvos and maps of the site's database (the
    /// services' connection setting) with those of the data file.
    /// </summary>
    internal static class SiteDatabase
    {
        public static void Load(SiteData _data)
        {
            DataAccessBase db = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            using (TransactionContext context = db.BeginTransactionContext())
            {
                foreach (string table in new[] { "aclprivilegepermissions", "cameragroupmembers", "cameragroups", "cameras", "users", "toursteps", "tours", "salvoitems", "salvos", "maps" })
                {
                    db.CallWriter("DELETE FROM " + table, null);
                }
                foreach (string login in _data.Users.Keys)
                {
                    int userID = int.Parse(_data.Users[login].Value);
                    Write(db, "INSERT INTO users (userid, login, isadministrator) VALUES (@userid, @login, @isadministrator)",
                        "@userid", userID, "@login", login, "@isadministrator", false);
                    foreach (Guid privilege in _data.Privileges[login])
                    {
                        Write(db, "INSERT INTO aclprivilegepermissions (securityobjectid, privilegeid, permissions) VALUES (@securityobjectid, @privilegeid, @permissions)",
                            "@securityobjectid", userID, "@privilegeid", privilege, "@permissions", (int)ACLPermissionFlags.Full);
                    }
                }
                foreach (CameraDC camera in _data.Cameras)
                {
                    Write(db, "INSERT INTO cameras (camid, camname, intellistreamnumber, isptz, hasaudio) VALUES (@camid, @camname, @intellistreamnumber, @isptz, @hasaudio)",
                        "@camid", camera.CameraID, "@camname", camera.Name, "@intellistreamnumber", camera.IntelliStreamNumber, "@isptz", camera.IsPtz, "@hasaudio", camera.HasAudio);
                }
                foreach (CameraGroupDC group in _data.Groups)
                {
                    Write(db, "INSERT INTO cameragroups (groupid, parentgroupid, groupname) VALUES (@groupid, @parentgroupid, @groupname)",
                        "@groupid", group.GroupID, "@parentgroupid", (object)group.ParentGroupID ?? DBNull.Value, "@groupname", group.Name);
                    foreach (int camera in _data.GroupCameras[group.GroupID])
                    {
                        Write(db, "INSERT INTO cameragroupmembers (groupid, camid) VALUES (@groupid, @camid)", "@groupid", group.GroupID, "@camid", camera);
                    }
                }
                foreach (XElement tour in _data.Root.Elements("Tour"))
                {
                    Write(db, "INSERT INTO tours (tourid, tourname, defaultdwelltime) VALUES (@tourid, @tourname, @dwelltime)",
                        "@tourid", (int)tour.Attribute("ID"), "@tourname", (string)tour.Attribute("Name"), "@dwelltime", (int)tour.Attribute("Dwell"));
                    int order = 0;
                    foreach (int camera in _data.Tours[(int)tour.Attribute("ID")])
                    {
                        Write(db, "INSERT INTO toursteps (tourid, sequenceorder, cameraid, dwelltime) VALUES (@tourid, @order, @cameraid, @dwelltime)",
                            "@tourid", (int)tour.Attribute("ID"), "@order", ++order, "@cameraid", camera, "@dwelltime", (int)tour.Attribute("Dwell"));
                    }
                }
                foreach (XElement salvo in _data.Root.Elements("Salvo"))
                {
                    Write(db, "INSERT INTO salvos (id, salvoname) VALUES (@id, @name)", "@id", (int)salvo.Attribute("ID"), "@name", (string)salvo.Attribute("Name"));
                    foreach (string monitor in ((string)salvo.Attribute("Monitors")).Split(' '))
                    {
                        Write(db, "INSERT INTO salvoitems (salvoid, monitorid, tourid) VALUES (@salvoid, @monitorid, @tourid)",
                            "@salvoid", (int)salvo.Attribute("ID"), "@monitorid", int.Parse(monitor), "@tourid", (int)salvo.Attribute("Tour"));
                    }
                }
                foreach (XElement map in _data.Root.Elements("Map"))
                {
                    Write(db, "INSERT INTO maps (imgname, building, toplevel) VALUES (@name, @building, @toplevel)",
                        "@name", (string)map.Attribute("Name"), "@building", (string)map.Attribute("Building"), "@toplevel", (bool)map.Attribute("TopLevel"));
                }
                context.Completed = true;
            }
        }

        private static void Write(DataAccessBase _db, string _sql, params object[] _parameters)
        {
            IList sqlparams = new ArrayList();
            for (int i = 0; i < _parameters.Length; i += 2)
            {
                sqlparams.Add(new SyravexSqlParameter((string)_parameters[i], _parameters[i + 1]));
            }
            _db.CallWriter(_sql, sqlparams);
        }
    }
}
