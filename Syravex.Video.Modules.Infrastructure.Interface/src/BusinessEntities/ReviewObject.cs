/*
 * Base data objects for the review module. ReviewObject holds a resource id, a name, a site id, a
 * read-only numeric id and a lazily created extension dictionary; subclasses set the numeric id
 * through the protected field. DisplayableReviewObject adds image names and a display event name,
 * and its Display method publishes the object on that event topic through the shared work item.
 * DisplaybleExtendedData is a string-keyed bag passed along with such a display request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    [DataContractAttribute]
    public class ReviewObject : IReviewObject, IExtensibleObject
    {
        protected string m_ResourceID;
        protected string m_Name;
        protected System.Collections.Generic.Dictionary<string, object> m_ExtensionData;
        /// <summary>
        /// Exposed only through the read-only UniquID property, so subclasses must assign this
        /// field directly.
        /// </summary>
        protected int m_UniquID;
        protected string m_SiteID;
        #region IReviewObject Members


        public ReviewObject()
        {
        }

        public ReviewObject(string _resourceID, string _name)
        {
            m_ResourceID = _resourceID;
            m_Name = _name;
        }

        public string ResourceID
        {
            get
            {
                return m_ResourceID;
            }
            set { m_ResourceID = value; }
        }


        public  virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public  virtual System.Collections.Generic.IDictionary<string, object> ExtensionData
        {
            get
            {
                // The dictionary is created on first read, so this getter never returns null and
                // callers can add entries at once.
                if (m_ExtensionData == null)
                {
                    m_ExtensionData = new System.Collections.Generic.Dictionary<string, object>();
                }
                return m_ExtensionData;
            }
        }

        public virtual int UniquID
        {
            get { return m_UniquID; }
        }
        

        #endregion


        public string SiteID
        {
            get { return m_SiteID; }
            set { m_SiteID = value; }
        }
    }

    [DataContractAttribute]
    public class DisplayableReviewObject : ReviewObject, IDisplayable
    {

        protected string m_DisplayEventName;
        protected string[] m_Images;
        protected string[] m_OverlayImages;
        public string DisplayEventName
        {
            get { return m_DisplayEventName; }
            set { m_DisplayEventName = value; }
        }

        public void Display(DisplaybleExtendedData data)
        {
            try
            {
                // Subscribers receive a one-entry map from this object to the data passed in. That
                // data is null when the call comes through Display().
                Dictionary<IDisplayable, DisplaybleExtendedData> args = new Dictionary<IDisplayable, DisplaybleExtendedData>();
                args.Add(this, data);
                // With no event name nothing is published; the error is logged and the call
                // returns normally.
                if (this.DisplayEventName != null)
                {
                    // Fired with global publication scope on the topic named by DisplayEventName,
                    // with the shared work item passed along with the sender and arguments.
                    ReviewHelper.Instance.WorkItem.EventTopics[this.DisplayEventName].Fire(this, new DisplayEventArgs(args), ReviewHelper.Instance.WorkItem, PublicationScope.Global);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "DisplayEventName is null");
                }
            }
            catch (Exception ex)
            {
                // A failure while firing is logged with its full text and then rethrown unchanged.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        public void Display()
        {
            Display(null);
        }

        public string[] ImagesNames
        {
            get
            {
                return m_Images;
            }
            set
            {
                m_Images = value;
            }
        }

        public string[] OverlayImagesNames
        {
            get
            {
                return m_OverlayImages;
            }
            set
            {
                m_OverlayImages = value;
            }
        }
    }

    public class DisplaybleExtendedData
    {
        private Dictionary<string, object> m_Data;

        public DisplaybleExtendedData()
        {
            m_Data = new Dictionary<string, object>();
        }

        public object this[string key]
        {
            get
            {
                // A missing key reads as null, so a stored null and an absent key look the same.
                if (m_Data.ContainsKey(key))
                {
                    return m_Data[key];
                }
                return null;
            }
            set
            {
                // Setting a key adds it if new and overwrites it otherwise. A null key throws from
                // the underlying dictionary.
                if (m_Data.ContainsKey(key))
                {
                    m_Data[key] = value;
                }
                else
                {
                    m_Data.Add(key, value);
                }
            }
        }
    }
}
