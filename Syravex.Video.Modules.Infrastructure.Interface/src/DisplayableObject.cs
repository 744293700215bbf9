/*
 * Base for objects shown by publishing an event. Display looks up the event topic named by
 * DisplayEventName on the work item held by ReviewHelper and fires it with this object and
 * optional extra data. The class also stores image and overlay image names for subclasses and
 * callers to set and read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class DisplayableObject : IDisplayable
    {
        #region Fields

        protected string m_DisplayEventName;
        protected string[] m_Images;
        protected string[] m_OverlayImages;

        #endregion

        #region Properties

        public string DisplayEventName
        {
            get { return m_DisplayEventName; }
            set { m_DisplayEventName = value; }
        }

        #endregion

        #region Public Methods

        public void Display(DisplaybleExtendedData data)
        {
            try
            {
                // Subscribers receive a dictionary keyed by this object, holding a single entry
                // whose value is the extra data, which may be null.
                Dictionary<IDisplayable, DisplaybleExtendedData> dataMap = new Dictionary<IDisplayable, DisplaybleExtendedData>();
                dataMap.Add(this, data);

                // The topic is chosen at run time from DisplayEventName, so that name must be set
                // before Display is called. The publication is requested at global scope.
                ReviewHelper.Instance.WorkItem.EventTopics[
                   DisplayEventName].Fire(this, new DisplayEventArgs(dataMap), ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
            catch (Exception ex)
            {
                // Failures are logged and then rethrown with a bare throw, which keeps the
                // original stack trace.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }



        public void Display()
        {
            // Fires the same event with null extra data.
            this.Display(null);
        }

        #endregion

        #region IDisplayable Members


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
        
        
        #endregion
    }
}
