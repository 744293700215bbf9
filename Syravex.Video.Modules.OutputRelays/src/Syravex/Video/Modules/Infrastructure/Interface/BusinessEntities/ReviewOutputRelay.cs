namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Client-side view of one output relay of a camera, with State true meaning on; SDKObject
    /// carries the site object that SetOutputRelayState writes back to.
    /// </summary>
    public class ReviewOutputRelay : DisplayableReviewObject, IReviewOutputRelay
    {
        #region Member Variables
        private string m_name;
        private string m_id;
        private bool m_state;
        private object m_sdkObject;
        #endregion //Member Variables

        #region IReviewOutputRelay Members

        #region Public Properties

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// state == true means ON
        /// </summary>
        public bool State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>
        /// get/set the business layer output relay object, shouldn't be called from modules outside Review,
        /// as the object will not be relevant.
        /// </summary>
        public object SDKObject
        {
            get { return m_sdkObject; }
            set { m_sdkObject = value; }
        }

        /// <summary>
        /// Hash of resource ID, site ID and a fixed suffix, so objects of another kind with the
        /// same IDs are unlikely to collide.
        /// </summary>
        public override int UniquID
        {
            get { return (ResourceID + SiteID + "OutputRelay").GetHashCode(); }
        }
        #endregion //Public Properties
        #endregion //IReviewOutputRelay Members
    }
}
