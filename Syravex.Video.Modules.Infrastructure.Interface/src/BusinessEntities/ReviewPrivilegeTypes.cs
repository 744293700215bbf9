/*
 * Gives static access to the application-level privilege and to two shared sets of finer
 * privileges: components and user operations. The two sets are created once by the static
 * constructor, and the same instances are returned on every read. ReviewApplication, by contrast,
 * translates its constant anew on each access.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;
using VSBEC = Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public static class ReviewPrivilegeTypes
    {
        #region Fields
        private static IReviewComponentPrivilegeTypes m_ComponentsTypes;
        private static IReviewUserOperationPrivilegeTypes m_UserOperationsTypes;
        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, before the class is first used. Both sets then stay fixed for the process's
        /// lifetime, since no setter can replace them.
        /// </summary>
        static ReviewPrivilegeTypes()
        {
            m_ComponentsTypes = new ReviewComponentPrivilegeTypes();
            m_UserOperationsTypes = new ReviewOperationsPrivilegeTypes();
        }
        #endregion

        #region Properties
        
        public static IReviewPrivilege ReviewApplication
        {
            get
            {
                // Not cached: each read calls the translator again with the application constant.
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Applications.NextivaApplications.Review);

            }
        }
        public static IReviewComponentPrivilegeTypes Components
        {
            get 
            { 
                return m_ComponentsTypes; 
            }
        }
        public static IReviewUserOperationPrivilegeTypes Operations
        {
            get
            {
                return m_UserOperationsTypes;
            }
        }
        #endregion
    }
}
