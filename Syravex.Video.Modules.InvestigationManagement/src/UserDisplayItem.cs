/*
 * Wraps a user record for display in a list or combo box. Such a control with no display member
 * shows each item's ToString text, so each entry shows the user's name while the record itself
 * stays reachable through UserData.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    public class UserDisplayItem
    {
        #region Private Fields
        private Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewUserData m_UserData;
        #endregion //Private Fields

        #region Public Properties
        public Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewUserData UserData { get { return m_UserData; } }
        #endregion //Public Properties

        #region Constructors
        public UserDisplayItem(Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewUserData user)
        {
            m_UserData = user;
        }
        #endregion //Constructors

        #region ToString
        public override string ToString()
        {
            return m_UserData.Name;
        }
        #endregion //ToString
    }
}
