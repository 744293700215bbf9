/*
 * Packs a user's login details into a property bag under fixed string keys and reads some of them
 * back through typed properties using the same keys.
 */
using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    [Serializable]
    public class UserPropertyBag : Syravex.VideoSolutions.Collections.PropertyBag
    {
        public UserPropertyBag(Business.Extended.Client.Interfaces.IExUser user)
        {
            // Replicate false and LevelNumber 2 are the same for every user bag.
            this.Add("Replicate", false);
            this.Add("LevelNumber", 2);
            this.Add("UserId", user.ResourceID);
            this.Add("UserName", user.Login);
            this.Add("UserActive", user.IsActive);           
            
            // Users and Groups
            this.Add("SDKUser", user);
        }

        public string Id
        {
            // The as cast yields null if the stored value is not a string.
            get { return this["UserId"] as string; }
        }

        public bool Active
        {
            // The unboxing cast throws if the stored value is null or not a bool.
            get { return (bool)this["UserActive"]; }
        }

        public string Name
        {
            get { return this["UserName"] as string; }
        }

        public Business.Extended.Client.Interfaces.IExUser SDKUser
        {
            get { return this["SDKUser"] as Business.Extended.Client.Interfaces.IExUser; }
        }

        protected UserPropertyBag(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        { 

        }

    }
}
