using System.Collections.Generic;
using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A device's profile object, as cached by the business logic.
    /// </summary>
    [Serializable]
    public class ProfileObject
    {
        /// <summary>
        /// The kinds of object of a device's profile.
        /// </summary>
        public enum ProfileObjectType
        {
            /// <summary>The device itself.</summary>
            DeviceRoot,
            /// <summary>A camera (a video input) of the device.</summary>
            CameraRoot,
            /// <summary>A video output (a channel) of the device.</summary>
            ChannelRoot,
            /// <summary>A screen (a view) of a video output.</summary>
            ScreenRoot,
        }

        private readonly List<ProfileObject> m_children = new List<ProfileObject>();

        /// <summary>A top-most object (a device).</summary>
        public ProfileObject(string name, ProfileObjectType objectType, Guid profileObjectGuid)
            : this(name, objectType, profileObjectGuid, null, null)
        {
        }

        /// <summary>
        /// An object below <paramref name="parent"/> (none for a top-most one), holding
        /// <paramref name="children"/> (none when null).
        /// </summary>
        public ProfileObject(string name, ProfileObjectType objectType, Guid profileObjectGuid, ProfileObject parent, ProfileObject[] children)
        {
            Name = name;
            ObjectType = objectType;
            ProfileObjectGuid = profileObjectGuid;
            if (parent != null)
            {
                Parent = parent;
                parent.m_children.Add(this);
            }
            if (children != null)
            {
                foreach (ProfileObject child in children)
                {
                    child.Parent = this;
                    m_children.Add(child);
                }
            }
        }

        /// <summary>The object's name.</summary>
        public string Name { get; set; }

        /// <summary>The object's kind.</summary>
        public ProfileObjectType ObjectType { get; private set; }

        /// <summary>The unique ID of the service profile the object stands for.</summary>
        public Guid ProfileObjectGuid { get; private set; }

        /// <summary>The object above, or null for a top-most one.</summary>
        public ProfileObject Parent { get; private set; }

        /// <summary>
        /// The objects below this one, at any depth, of the kind asked for (all kinds for null).
        /// </summary>
        public ProfileObject[] GetProfileObjects(ProfileObjectType? objectType)
        {
            List<ProfileObject> found = new List<ProfileObject>();
            foreach (ProfileObject child in m_children)
            {
                if (objectType == null || child.ObjectType == objectType)
                {
                    found.Add(child);
                }
                found.AddRange(child.GetProfileObjects(objectType));
            }
            return found.ToArray();
        }

        /// <summary>The top-most object above this one (this one when it has no parent).</summary>
        public ProfileObject GetTopMostObject()
        {
            ProfileObject top = this;
            while (top.Parent != null)
            {
                top = top.Parent;
            }
            return top;
        }
    }
}
