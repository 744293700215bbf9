/*
 * Checks how ReviewPrivilegeEntityTranslator maps client-side review privileges to back-end
 * IPrivilege objects. Translation returns the very back-end instance, not a copy. A review
 * privilege with no back-end entry translates to null.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.InfrastructureInterface
{
    public class PrivilegeTests
    {
        [Fact]
        public void ReviewPrivilegeRoundTripsToTheSameBackendPrivilege()
        {
            IPrivilege backend = PrivilegeTypes.Operations.UserOperations.PtzLock;

            IReviewPrivilege review = ReviewPrivilegeTypes.Operations.PtzLock;

            // The review privilege carries the back-end UniqueID as its ResourceID, along with the
            // same name.
            Assert.Equal(backend.UniqueID, review.ResourceID);
            Assert.Equal(backend.Name, review.Name);
            // Same, not Equal: the translator returns the existing back-end object.
            Assert.Same(backend, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(review));
        }

        [Fact]
        public void PrivilegeWithoutBackendEntryTranslatesToNull()
        {
            // An unknown resource id gives null rather than an exception.
            Assert.Null(ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(new ReviewPrivilege { ResourceID = "p1" }));
        }

        [Fact]
        public void ClientPrivilegesMapToTheirBackendGroups()
        {
            // This covers the application, component and operation levels. The two export
            // privileges, though flat on the review side, land in the nested ExportOperations
            // group.
            Assert.Same(PrivilegeTypes.Applications.NextivaApplications.Review, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.ReviewApplication));
            Assert.Same(PrivilegeTypes.Components.Camera, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Components.Camera));
            Assert.Same(PrivilegeTypes.Operations.ReviewSpecificOperations.AlarmSubscriptionManagement, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Operations.AlarmSubscriptionManagement));
            Assert.Same(PrivilegeTypes.Operations.UserOperations.ExportOperations.AllowExportToHardDrive, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Operations.ExportToHardDrive));
            Assert.Same(PrivilegeTypes.Operations.UserOperations.ExportOperations.AllowExportToRemovableDevice, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Operations.ExportToRemovableDevice));
        }
    }
}
