/*
 * Exposes seven component privileges (Camera, Map, Monitor, OutputRelay, Salvo, Sites and Tour) as
 * review-side IReviewPrivilege objects. Each property passes one PrivilegeTypes.Components entry
 * through ReviewPrivilegeEntityTranslator.ToReviewPrivilege. The result therefore carries the
 * original privilege in its extension data and can be turned back with ToNextivaPrivilege.
 */
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewComponentPrivilegeTypes : IReviewComponentPrivilegeTypes
    {

        /// <summary>
        /// Like every property here, this getter converts the source privilege again on each read.
        /// Two reads of Camera give two separate ReviewPrivilege objects with equal ResourceID and
        /// Name, so reference comparison between them is false.
        /// </summary>
        public IReviewPrivilege Camera
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(PrivilegeTypes.Components.Camera); ;
            }
        }

        public IReviewPrivilege Map
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(PrivilegeTypes.Components.Map); ;
            }
        }

        public IReviewPrivilege Monitor
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(PrivilegeTypes.Components.Monitor); ;
            }
        }

        public IReviewPrivilege OutputRelay
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(PrivilegeTypes.Components.OutputRelay); ;
            }
        }

        public IReviewPrivilege Salvo
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(PrivilegeTypes.Components.Salvo); ;
            }
        }

        public IReviewPrivilege Sites
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(PrivilegeTypes.Components.Sites); ;
            }
        }

        public IReviewPrivilege Tour
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(PrivilegeTypes.Components.Tour); ;
            }
        }

    }
}
