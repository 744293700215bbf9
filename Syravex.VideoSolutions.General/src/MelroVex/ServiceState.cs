using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// Site and version travel with the state; custom serialization below keeps them beside the
    /// property bag's own data.
    /// </summary>
    [Serializable]
    public abstract class ServiceState : PropertyBag 
    {
        public Site Site
        {
            get { return m_site; }
            set { m_site = value; }
        }
        private Site m_site;

        protected int Version
        {
            get { return m_version; }
            set { m_version = value; }
        }
        private int m_version;

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ServiceState(Profile profile, Site siteInfo)
        {
            Profile = profile;
            m_site = siteInfo;
            return;
        }           // Constructor

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="serializationInfo"></param>
        /// <param name="streamingContext"></param>
        protected ServiceState(SerializationInfo serializationInfo, StreamingContext streamingContext)
           : base(serializationInfo, streamingContext)
        {
            // extract props
            SerializationInfoEnumerator iter = serializationInfo.GetEnumerator();
            // Walks the stored names instead of reading by key, so data lacking m_site or
            // m_version loads without throwing and leaves the defaults.
            while (iter.MoveNext())
            {
                // check it
                switch (iter.Name)
                {                               // switch
                    // get our props
                    case "m_site":
                        // Read as object and cast, so a stored null site comes back as null.
                        m_site = (Site)serializationInfo.GetValue("m_site", typeof(object));
                        break;
                    case "m_version":
                        m_version = serializationInfo.GetInt32("m_version");
                        break;
                }                               // switch
            }
        }           // Constructor

        /// <summary>
        /// This method should be called by any implementing
        /// classes overriding the GetObjectData to ensure that
        /// we properly serialize this base.
        /// </summary>
        /// <param name="info">The serialization info</param>
        /// <param name="context">The serialization context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // we clear this since we don't
            // want to serialize. you would
            // need to force this to come across
            // by directly using the Set methods
            // of IDictionary* & ICollection* to do so.
            ResetDirtyProperties();
            // Serializing also resets dirty tracking and property definitions on this instance, so
            // calling GetObjectData changes the live object.
            ClearAssociatePropertyDef();

            // call base
            base.GetObjectData(info, context);

            // fill our props
            info.AddValue("m_site", m_site);
            info.AddValue("m_version", m_version);
            return;
        }           // GetObjectData

        /// <summary>
        /// Pushes this state to its service. With no profile or no site it does nothing and still
        /// returns true. After one failed lookup the profile is reloaded from the profile manager
        /// and a second attempt is made; false means the service could not be reached either time.
        /// </summary>
        public bool Commit()
        {
            if (Profile != null && m_site != null)
            {
                IService service = (IService) ServiceFactory.GetService(typeof(IService), Profile, m_site);
                if (service != null) service.State = this;
                else
                {
                    // maybe the problem is the profile is stale and so the service factory failed to get it due to a version mismatch
                    // try to get the state once with the refreshed profile.
                    Type type = Helpers.Reflection.GetType(ConfigurationSettings.ProfileManagerType);
                    MethodInfo mi = type.GetMethod("GetInstance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                    IProfileManager profileManager = (IProfileManager)mi.Invoke(null, null);
                    if (profileManager == null) return false;

                    // The reloaded profile replaces this state's Profile even if the second
                    // attempt fails. A manager miss leaves the Profile as it was and returns false.
                    var refreshedProfile = profileManager[Profile.UniqueId];
                    if (refreshedProfile == null) return false;
                    Profile = refreshedProfile;
                    // this could be the local profile manager cache so could still be stale. However the ServiceFactory applies the same function to try to refresh the profile later on.

                    service = (IService)ServiceFactory.GetService(typeof(IService), Profile, m_site);
                    if (service == null)
                        return false; //this means the state could not be committed because the service could not be acquired
                    else
                        service.State = this;
                }
            }

            return true;
        }

        public void ClearPropertyDef()
        {
            ClearAssociatePropertyDef();
            return;
        }           // ClearPropertyDef

        /// <summary>
        /// Reports whether anything changed since the last save and clears the dirty set, so a
        /// second call with no new changes returns false.
        /// </summary>
        public virtual Boolean PrepareForSave()
        {
            if (DirtyProperties.Count > 0)
            {
                ResetDirtyProperties();
                return true;
            }

            return false;
        }
    }           // ServiceState
}
