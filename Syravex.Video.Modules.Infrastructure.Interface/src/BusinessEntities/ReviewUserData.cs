/*
 * Represents a user as an id and a name, and counts two instances as equal when both strings
 * match.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewUserData : IReviewUserData, IReviewSecurityMember, IEquatable<ReviewUserData>
    {
        private string m_ResourceId;
        private string m_Name;

        #region Constructor
        /// <summary>
        /// Starts both fields as empty strings rather than null.
        /// </summary>
        private ReviewUserData()
        {
            m_ResourceId = string.Empty; ;
            m_Name = string.Empty; ;
        }

        /// <summary>
        /// Stores the arguments as given, so either may be null.
        /// </summary>
        public ReviewUserData(string userId, string userName)
        {
            m_ResourceId = userId;
            m_Name = userName;
        }

        #endregion

        #region IUser Members

        /// <summary>
        /// Gets/sets the name of the user.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Returns the resource id of the user.
        /// </summary>
        public string ResourceID
        {
            get { return m_ResourceId; }
            set { m_ResourceId = value; }
        }

        public IDictionary<string, object> ExtensionData
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region IEquatable<ReviewUserData> Members

        /// <summary>
        /// Compares name and id with ordinal string equality, so two instances with both values
        /// null are equal. The other instance must be non-null, since its members are read
        /// directly.
        /// </summary>
        public bool Equals(ReviewUserData other)
        {
            return (Name == other.Name && ResourceID == other.ResourceID);
        }

        #endregion

        #region IReviewSecurityMember Members

        public int UniquID
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }

}
