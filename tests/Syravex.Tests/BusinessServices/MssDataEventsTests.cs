/*
 * Checks that calls on an event interface proxy built by EventInterfaceHelper reach subscribers
 * through an in-memory event service. One test subscribes a listener object and checks that all
 * three events arrive in order with their values. The other subscribes a raw handler to one topic
 * and checks the argument dictionary it receives.
 */
using System;
using System.Collections;
using Syravex.Tests.ServicesCommon;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Services.Common;
using Xunit;

namespace Syravex.Tests.BusinessServices
{
    /// <summary>
    /// The multisite events of the business services reach their subscribers through the event
    /// service, each value in its own parameter.
    /// </summary>
    public class MssDataEventsTests
    {
        /// <summary>
        /// Appends each call as a tagged record, so a single string comparison checks both the
        /// order and the values of all three events.
        /// </summary>
        private class MssListener : IMssDataChangedEvents
        {
            public string Received;

            public void OnMssBaseSiteIdChanged(int baseSiteId, bool inUse) { Received += "base:" + baseSiteId + "," + inUse + ";"; }
            public void OnMssSiteChanged(Guid siteGuid, string siteName, int siteVmId, MssDataOperation operation) { Received += "site:" + siteGuid + "," + siteName + "," + siteVmId + "," + operation + ";"; }
            public void OnMssSiteEndpointsChanged(Guid siteGuid, MssDataOperation operation) { Received += "endpoints:" + siteGuid + "," + operation + ";"; }
        }

        [Fact]
        public void SiteChangesReachTheSubscriber()
        {
            InMemoryEventService service = new InMemoryEventService();
            MssListener listener = new MssListener();
            // The listener must be subscribed before the proxy publishes; events sent earlier
            // would not reach it.
            EventInterfaceHelper.Subscribe(listener, service);
            // The proxy turns each interface call into a publish on the service under
            // "MultiSites".
            IMssDataChangedEvents events = (IMssDataChangedEvents)EventInterfaceHelper.ImplementEventInterface(typeof(IMssDataChangedEvents), service, "MultiSites");
            Guid site = Guid.NewGuid();

            events.OnMssBaseSiteIdChanged(1000, true);
            events.OnMssSiteChanged(site, "HQ", 12, MssDataOperation.Deleted);
            events.OnMssSiteEndpointsChanged(site, MssDataOperation.CreatedOrUpdated);

            // Values appear as their ToString forms, so true becomes "True" and the enum values
            // become "Deleted" and "CreatedOrUpdated".
            Assert.Equal("base:1000,True;site:" + site + ",HQ,12,Deleted;endpoints:" + site + ",CreatedOrUpdated;", listener.Received);
        }

        [Fact]
        public void SiteChangeArgumentsTravelUnderTheirOwnNames()
        {
            InMemoryEventService service = new InMemoryEventService();
            IDictionary received = null;
            // The topic is the interface's namespace path followed by the interface and method
            // names. Synchronous notification means received is already set when the publishing
            // call returns.
            service.Subscriptions.Add(new Subscription("/Syravex/VideoSolutions/Business/Services/Common/IMssDataChangedEvents/OnMssSiteChanged", "raw",
                (OnNotifyHandler)((endpoint, style, sender, timestamp, topic, args) => received = args), null, null, 0, SubscriptionStyle.Permanent,
                NotificationStyle.Synchronous, SubscriptionParameters.Arguments, 0));
            IMssDataChangedEvents events = (IMssDataChangedEvents)EventInterfaceHelper.ImplementEventInterface(typeof(IMssDataChangedEvents), service, "MultiSites");

            events.OnMssSiteChanged(Guid.NewGuid(), "HQ", 12, MssDataOperation.Deleted);

            // Each argument is stored under its parameter name with a capital first letter, so
            // siteName "HQ" is found under "SiteName" and siteVmId 12 under "SiteVmId".
            Assert.Equal(new object[] { "HQ", 12, MssDataOperation.Deleted }, new[] { received["SiteName"], received["SiteVmId"], received["Operation"] });
        }
    }
}
