/*
 * These tests cover translating client review privileges to backend privileges through
 * ReviewPrivilegeEntityTranslator: matching IDs and names, identical instances for known entries,
 * and null for unknown ones. A second class checks that a ReviewSite's SystemTime reads as UTC now
 * when the site's zone offset differs from the machine's. That test installs a root work item on
 * the global ReviewHelper and restores the previous one afterwards.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.InfrastructureInterface
{
    public class PrivilegeTests
    {
        [Fact]
        public void ReviewPrivilegeRoundTripsToTheSameBackendPrivilege()
        {
            // The same PTZ-lock operation is taken from both sides: the backend privilege and the
            // client's review privilege.
            IPrivilege backend = PrivilegeTypes.Operations.UserOperations.PtzLock;

            IReviewPrivilege review = ReviewPrivilegeTypes.Operations.PtzLock;

            Assert.Equal(backend.UniqueID, review.ResourceID);
            Assert.Equal(backend.Name, review.Name);
            // Assert.Same checks reference identity, so the translator must return the very
            // backend instance.
            Assert.Same(backend, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(review));
        }

        [Fact]
        public void PrivilegeWithoutBackendEntryTranslatesToNull()
        {
            // A review privilege whose resource ID, p1, matches no backend entry must translate to
            // null.
            Assert.Null(ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(new ReviewPrivilege { ResourceID = "p1" }));
        }

        [Fact]
        public void ClientPrivilegesMapToTheirBackendGroups()
        {
            // Each pair checks a different branch of the backend hierarchy: applications,
            // components, review-specific operations and export operations.
            Assert.Same(PrivilegeTypes.Applications.NextivaApplications.Review, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.ReviewApplication));
            Assert.Same(PrivilegeTypes.Components.Camera, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Components.Camera));
            Assert.Same(PrivilegeTypes.Operations.ReviewSpecificOperations.AlarmSubscriptionManagement, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Operations.AlarmSubscriptionManagement));
            Assert.Same(PrivilegeTypes.Operations.UserOperations.ExportOperations.AllowExportToHardDrive, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Operations.ExportToHardDrive));
            Assert.Same(PrivilegeTypes.Operations.UserOperations.ExportOperations.AllowExportToRemovableDevice, ReviewPrivilegeEntityTranslator.ToNextivaPrivilege(ReviewPrivilegeTypes.Operations.ExportToRemovableDevice));
        }
    }

    public class ReviewSiteTests
    {
        /// <summary>
        /// The zone has a fixed ID and display name; the test sets only UtcOffset, in minutes.
        /// </summary>
        private class Zone : IReviewTimeZoneInformation
        {
            public string ID { get { return "Test"; } }
            public string DisplayName { get { return "Test"; } }
            public int DayLightDelta { get; set; }
            public DateTime DayLightEnd { get; set; }
            public string DaylightName { get; set; }
            public DateTime DayLightStart { get; set; }
            public string StandardName { get; set; }
            public int UtcOffset { get; set; }
            public IDictionary<string, object> ExtensionData { get { return null; } }
        }

        [Fact]
        public void SiteClockIsUtcNowWhenTheSiteZoneIsNotTheMachines()
        {
            // ReviewHelper's work item is global, so it is saved here and put back in finally for
            // the tests that follow.
            WorkItem previous = ReviewHelper.Instance.WorkItem;
            WorkItem root = new WorkItem();
            // A fresh root work item carries a date-time manager service and is installed as the
            // helper's work item for this test.
            root.Services.Add<IDateTimeManagerService>(new DateTimeManagerService(null, null));
            ReviewHelper.Instance.WorkItem = root;
            try
            {
                // The site zone is placed 180 minutes ahead of the machine's current offset, so it
                // never equals the local one. A machine at UTC+60 gives 240.
                int offset = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes + 180;
                ReviewSite site = new ReviewSite { SiteInformation = new ReviewSiteInformation { MasterTimeZone = new Zone { UtcOffset = offset } } };

                // One minute either side absorbs the gap between the two UtcNow reads. A clock
                // that applied the +180 offset would be three hours off and fail.
                Assert.InRange(site.SystemTime - DateTime.UtcNow, TimeSpan.FromMinutes(-1), TimeSpan.FromMinutes(1));
            }
            finally
            {
                ReviewHelper.Instance.WorkItem = previous;
            }
        }
    }
}
