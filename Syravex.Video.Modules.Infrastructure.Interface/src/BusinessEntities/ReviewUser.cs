namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// ResourceId and Name read and write the m_ResourceID and m_Name fields inherited from
    /// ReviewObject.
    /// </summary>
    public class ReviewUser : ReviewObject, IReviewUser
    {
        /// <summary>
        /// m_Authentication variable holds the information about the currently logged on user.
        /// </summary>
        AuthenticationMode m_Authentication;

        /// <summary>
        /// Constructs a User object from a type and a name.
        /// </summary>
        /// <param name="authenticationType">The type of the user.</param>
        /// <param name="name">The userName of the user.</param>
        public ReviewUser(string resourceID, string name, AuthenticationMode authenticationType)
            : base(resourceID, name)
        {
            // The authentication mode is stored as given and can be reached only inside this
            // class.
            m_Authentication = authenticationType;
        }

        #region IUser Members

        /// <summary>
        /// Returns the resource id of the user.
        /// </summary>
        public string ResourceId
        {
            get { return m_ResourceID; }
            set { m_ResourceID = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// A copy of the internal Authentication without externally settable.
        /// </summary>
        AuthenticationMode Authentication
        {
            get { return m_Authentication; }
            set { m_Authentication = value; }
        }

        #endregion
    }

}
