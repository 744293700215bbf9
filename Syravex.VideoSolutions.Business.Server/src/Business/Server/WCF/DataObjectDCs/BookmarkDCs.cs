using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs
{
    /// <summary>
    /// A user as the services name one: its resource ID and login.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "UserDC")]
    internal class UserDC
    {
        /// <summary>The user <paramref name="_userID"/> with the login <paramref name="_login"/>.</summary>
        public UserDC(int _userID, string _login)
        {
            ObjectID = _userID;
            Name = _login;
        }

        /// <summary>The user's resource ID.</summary>
        [DataMember]
        public int? ObjectID { get; set; }

        /// <summary>The user's login.</summary>
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// A bookmark on a camera's recording: its time, the span kept around it and its owner.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "BookmarkDC")]
    internal class BookmarkDC
    {
        /// <summary>
        /// A bookmark (<paramref name="_objectID"/> null for one not saved yet) on the camera
        /// <paramref name="_bookmarkedObjectResourceID"/>, keeping <paramref name="_preBufferTime"/>
        /// seconds before and <paramref name="_postBufferTime"/> seconds after its time.
        /// </summary>
        public BookmarkDC(int? _objectID, string _name, DateTime _bookmarkDateTime, string _annotation,
            int _preBufferTime, int _postBufferTime, string _bookmarkedObjectResourceID, UserDC _owner)
        {
            ObjectID = _objectID;
            Name = _name;
            BookmarkDateTime = _bookmarkDateTime;
            Annotation = _annotation;
            PreBufferTime = _preBufferTime;
            PostBufferTime = _postBufferTime;
            BookmarkedObjectResourceID = _bookmarkedObjectResourceID;
            Owner = _owner;
        }

        /// <summary>The bookmark's ID; null until it is saved.</summary>
        [DataMember]
        public int? ObjectID { get; set; }

        /// <summary>The bookmark's title.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The bookmarked time (UTC).</summary>
        [DataMember]
        public DateTime BookmarkDateTime { get; set; }

        /// <summary>The bookmark's annotation.</summary>
        [DataMember]
        public string Annotation { get; set; }

        /// <summary>Seconds kept before the bookmarked time.</summary>
        [DataMember]
        public int PreBufferTime { get; set; }

        /// <summary>Seconds kept after the bookmarked time.</summary>
        [DataMember]
        public int PostBufferTime { get; set; }

        /// <summary>The resource ID of the bookmarked camera.</summary>
        [DataMember]
        public string BookmarkedObjectResourceID { get; set; }

        /// <summary>The user who made the bookmark.</summary>
        [DataMember]
        public UserDC Owner { get; set; }
    }

    /// <summary>
    /// A bookmark's ID and title only.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "BookmarkBasicInformationDC")]
    internal class BookmarkBasicInformationDC
    {
        /// <summary>The bookmark's ID.</summary>
        [DataMember]
        public int? ObjectID { get; set; }

        /// <summary>The bookmark's title.</summary>
        [DataMember]
        public string Name { get; set; }
    }
}
