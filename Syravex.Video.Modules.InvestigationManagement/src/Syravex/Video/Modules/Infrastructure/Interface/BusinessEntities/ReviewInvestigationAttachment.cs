/*
 * Serializable base for investigation attachments that adds creation time, creator and description
 * to ReviewObject and raises PropertyChanged for its editable properties. Each setter compares
 * against the stored value first and raises the event only on an actual change, so bindings are
 * not notified of assignments that change nothing.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Xml.Serialization;
using System.ComponentModel;
using Syravex.VideoSolutions.Business.Client;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
        /// <summary>
        /// Describe cross the whole company Investigation attachment object. 
        /// </summary>
        [Serializable]
        [XmlInclude(typeof(ReviewInvestigationAttachment))]
        public class ReviewInvestigationAttachment : ReviewObject, IReviewInvestigationAttachment, INotifyPropertyChanged
	{

                public event PropertyChangedEventHandler PropertyChanged;
	    	
	    	#region data members
	    	/// <summary>
	    	/// Defaults to DateTime.MinValue until set.
	    	/// </summary>
	    	private DateTime m_CreationTime;
	    	private IReviewUserData m_CreatedBy;
	    	/// <summary>
	    	/// Starts as an empty string rather than null, so Description reads are non-null until
	    	/// someone assigns null.
	    	/// </summary>
	    	private string m_Description = string.Empty;
	    	#endregion data members
	    	#region C'tor(s)

	    	public ReviewInvestigationAttachment()
        	{
        	}

	    	#endregion C'tor(s)
	    	#region Properties

                public DateTime CreationTime
                {
                        get { return m_CreationTime; }
                        set 
                        {
                                if (m_CreationTime != value)
                                {
                                        m_CreationTime = value;
                                        OnPropertyChanged("CreationTime");
                                }
                        }
                }

                public IReviewUserData CreatedBy
                {
                        get { return m_CreatedBy; }
                        set 
                        {
                                // Compared by reference, so assigning a different object with
                                // equal content still raises CreatedBy.
                                if (m_CreatedBy != value)
                                {
                                        m_CreatedBy = value;
                                        OnPropertyChanged("CreatedBy");
                                }
                        }
                }

                /// <summary>
                /// Overrides ReviewObject.Name to add change notification while storing into the
                /// inherited m_Name field.
                /// </summary>
                public override string Name
                {
                        get { return m_Name; }
                        set
                        {
                                // String comparison is by value here, so reassigning an equal name
                                // raises nothing.
                                if (m_Name != value)
                                {
                                        m_Name = value;
                                        OnPropertyChanged("Name");
                                }

                        }
                }
                public string ParentResourceId
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

                /// <summary>
                /// Raises PropertyChanged with propName as given and does nothing when there are no
                /// subscribers. Property names are passed as literals, so a renamed property needs
                /// its string updated too.
                /// </summary>
                protected void OnPropertyChanged(string propName)
                {
                        if (PropertyChanged != null)
                        {
                                PropertyChanged(this, new PropertyChangedEventArgs(propName));
                        }
                }

                public string Description
                {
                        get { return m_Description; }
                        set 
                        {
                                if (m_Description != value)
                                {
                                        m_Description = value;
                                        OnPropertyChanged("Description");
                                }
                        }

                }
                #endregion Properties

	    }
}
