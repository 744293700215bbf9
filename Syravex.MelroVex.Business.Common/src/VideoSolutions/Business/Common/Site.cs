using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// Names one data object of one site: the site it comes from and its resource ID there.
    /// </summary>
    [Serializable]
    public class DataObjectIdentifier
    {
        /// <summary>
        /// An identifier of the object <paramref name="resourceID"/> of the site <paramref name="siteID"/>.
        /// </summary>
        public DataObjectIdentifier(string siteID, string resourceID)
        {
            SiteID = siteID;
            ResourceID = resourceID;
        }

        /// <summary>ID of the site the object belongs to (e.g. "Site2").</summary>
        public string SiteID { get; private set; }

        /// <summary>Resource ID of the object in its site.</summary>
        public string ResourceID { get; private set; }
    }

    /// <summary>
    /// A data object the managers return: it knows its identity and the site it came from.
    /// </summary>
    [ComVisible(true)]
    public interface IDataObject
    {
        /// <summary>The object's site and resource ID.</summary>
        DataObjectIdentifier Identifier { get; }

        /// <summary>The object's resource ID in its site.</summary>
        string ResourceID { get; }

        /// <summary>The site the object came from.</summary>
        INextivaSite NextivaSite { get; }
    }

    /// <summary>
    /// How the client reaches a site.
    /// </summary>
    [Serializable]
    public class ConnectionSettings
    {
        /// <summary>True when the link to the site is slow, so players should ask for less video.</summary>
        public bool IsBandwidthLimited { get; set; }
    }

    /// <summary>
    /// A site the client is connected to: it hands out the managers by their ID.
    /// </summary>
    [ComVisible(true)]
    public interface INextivaSite
    {
        /// <summary>ID of the site (e.g. "Site2").</summary>
        string SiteID { get; }

        /// <summary>The state of the connection to the site.</summary>
        NextivaStatus NextivaSiteStatus { get; }

        /// <summary>The user logged in to the site.</summary>
        ISecurityMember LoggedInUser { get; }

        /// <summary>The manager whose ID (a GUID string) is given, or null when none has it.</summary>
        object GetObject(string managerID);

        /// <summary>How the client reaches the site.</summary>
        ConnectionSettings GetConnectionSettings();
    }

    /// <summary>
    /// A manager of one site.
    /// </summary>
    [ComVisible(true)]
    public interface IManager
    {
        /// <summary>The site the manager works on.</summary>
        INextivaSite NextivaSite { get; }
    }

    /// <summary>
    /// A user or keyboard that the site's security knows.
    /// </summary>
    [ComVisible(true)]
    public interface ISecurityMember
    {
        /// <summary>The member's resource ID.</summary>
        string ResourceID { get; }

        /// <summary>The member's login name.</summary>
        string Login { get; }
    }

    /// <summary>
    /// A user account the site's security knows.
    /// </summary>
    [ComVisible(true)]
    public interface IUser : ISecurityMember
    {
    }

    /// <summary>
    /// A keyboard (such as a DK-1) the site's security knows.
    /// </summary>
    [ComVisible(true)]
    public interface IKeyboard : ISecurityMember
    {
        /// <summary>The keyboard's name.</summary>
        string Name { get; }
    }

    /// <summary>
    /// The site's output relays.
    /// </summary>
    [ComVisible(true)]
    public interface IOutputRelayManager : IManager
    {
        /// <summary>The output relays of the camera with the given resource ID.</summary>
        DataObjectCollection GetOutputRelaysByCameraID(int cameraResourceID);

        /// <summary>Saves a changed output relay (its state).</summary>
        void UpdateOutputRelay(object outputRelay);
    }
}
