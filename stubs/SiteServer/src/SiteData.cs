// Stand-in for the site's server: the in-memory site data it serves, read from its data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The site, its users, cameras and camera groups, as read from the data file.
    /// </summary>
    public class SiteData
    {
        internal string Name;
        internal readonly Dictionary<string, KeyValuePair<string, string>> Users = new Dictionary<string, KeyValuePair<string, string>>();
        internal readonly List<CameraDC> Cameras = new List<CameraDC>();
        internal readonly List<CameraGroupDC> Groups = new List<CameraGroupDC>();
        internal readonly Dictionary<int, int[]> GroupCameras = new Dictionary<int, int[]>();

        /// <summary>
        /// Reads the data file at <paramref name="_path"/>.
        /// </summary>
        public static SiteData Load(string _path)
        {
            XElement site = XDocument.Load(_path).Root;
            SiteData data = new SiteData { Name = (string)site.Attribute("Name") };
            foreach (XElement user in site.Elements("User"))
            {
                data.Users[(string)user.Attribute("Login")] = new KeyValuePair<string, string>((string)user.Attribute("Password"), (string)user.Attribute("ResourceID"));
            }
            foreach (XElement camera in site.Elements("Camera"))
            {
                data.Cameras.Add(new CameraDC
                {
                    CameraID = (int)camera.Attribute("ID"),
                    Name = (string)camera.Attribute("Name"),
                    IntelliStreamNumber = (int)camera.Attribute("IntelliStreamNumber"),
                    IsPtz = (bool)camera.Attribute("IsPtz"),
                    HasAudio = (bool)camera.Attribute("HasAudio"),
                    IsConnected = (bool)camera.Attribute("IsConnected"),
                    IsRecording = (bool)camera.Attribute("IsRecording"),
                });
            }
            List<XElement> groups = site.Elements("Group").ToList();
            foreach (XElement group in groups)
            {
                int id = (int)group.Attribute("ID");
                int[] cameras = ((string)group.Attribute("Cameras") ?? string.Empty)
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(c => int.Parse(c, CultureInfo.InvariantCulture)).ToArray();
                int children = groups.Count(g => (int?)g.Attribute("Parent") == id) + cameras.Length;
                data.Groups.Add(new CameraGroupDC(id, (int?)group.Attribute("Parent"), (string)group.Attribute("Name"), children));
                data.GroupCameras[id] = cameras;
            }
            return data;
        }
    }
}
