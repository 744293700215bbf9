/*
 * Authenticates callers of a WCF subscription service through a site authentication service taken
 * from an injected work item, and lets clients add or remove event subscriptions kept by the
 * SubscriptionManager base class. Both login methods turn the supplied identity into one
 * authentication check and throw a FaultException when it fails, and Logout closes the caller's
 * channel. The EventTopics overloads prefix the topic with "On" to form the operation name, while
 * the explicit interface members pass the caller's string through unchanged. The WorkItem property
 * must be set before any login call, because both login methods read their service from it, and
 * the single reentrant instance shares that work item across every session.
 */
using System;
using Microsoft.Practices.CompositeUI;
using System.ServiceModel;
using ServiceModelEx;

using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Services
{
    /// <summary>
    /// This class serves as the ReviewSubscriptionService class It implements the methods defined 
    /// in the IReviewSubscriptionService interface.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Reentrant, UseSynchronizationContext = false)]
    [ServiceErrorHandlerBehavior]
    public class ReviewSubscriptionService : SubscriptionManager<IReviewSubscriptionServiceCallback>, IReviewSubscriptionService, IReviewInteroperableSubscriptionService
    {
        #region Internal Variables

        /// <summary>
        /// Shared by all callers of the single service instance; it stays null until the WorkItem
        /// setter runs, and the login methods dereference it without a check.
        /// </summary>
        private WorkItem m_WorkItem = null;

        #endregion

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public void Login(string username, string password)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, username + "logs in to Subscription service");

            // Authentication is delegated to whichever ISiteAuthenticationService the work item
            // holds, so its rules decide who is valid.
            ISiteAuthenticationService siteAuthenticationService = m_WorkItem.Services.Get<ISiteAuthenticationService>();

            bool result = siteAuthenticationService.IsCurrentUser(username, password);

            if (!result)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Invalid User");
                // A FaultException reaches the client as a fault message rather than as an
                // unhandled service exception.
                throw new FaultException("Invalid User");
            }

            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, username + "logged in to Subscription service");
        }

        /// <summary>
        /// This function is used to login with the given credentials.
        /// </summary>
        /// <param name="credentials">Credentials object containing information needed to authenticate the user.</param>
        public void LoginWithCredentials(Credentials credentials)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "logs in to Subscription service");

            ISiteAuthenticationService siteAuthenticationService = m_WorkItem.Services.Get<ISiteAuthenticationService>();

            string username = null;
            string password = null;
            bool isCompassUser = false;
            // Each credential kind maps to one check: CustomCredentials sends its Token as the
            // username with a fixed literal password, IdResourceCredentials sends its IdToken to
            // the Compass check with no password, and UserNameCredentials supplies both fields; a
            // null or other credential type matches no branch and reaches IsCurrentUser with both
            // values null.
            if (credentials is CustomCredentials)
            {
                username = (credentials as CustomCredentials).Token;
                password = "password";
            }
            else if (credentials is IdResourceCredentials)
            {
                username = (credentials as IdResourceCredentials).IdToken;
                isCompassUser = true;
            }
            else if (credentials is UserNameCredentials)
            {
                username = (credentials as UserNameCredentials).UserName;
                password = (credentials as UserNameCredentials).Password;
            }

            bool result = false;
            // Only the IdResourceCredentials branch sets this flag, so it is the only path that
            // checks without a password.
            if (isCompassUser)
            {
                result = siteAuthenticationService.IsCurrentCompassUser(username);
            }
            else
            {
                result = siteAuthenticationService.IsCurrentUser(username, password);
            }

            if (!result)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Invalid User");
                throw new FaultException("Invalid User");
            }

            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "logged in to Subscription service");
        }


        /// <summary>
        /// Logout
        /// </summary>
        public void Logout()
        {
            // Closing the current operation's channel ends the client's session; no subscription
            // is removed here.
            OperationContext.Current.Channel.Close();
        }

        /// <summary>
        /// This function is used to subscribe
        /// </summary>
        /// <param name="eventOperation"></param>
        public void SubscribeEventTopic(EventTopics eventOperation)
        {
            // A topic member named, say, Foo becomes "OnFoo", and that string is the operation
            // name stored by the base class; the matching unsubscribe overload builds the same
            // string so the two calls line up.
            string eventOperationFormatted = "On" + eventOperation;
            this.Subscribe(eventOperationFormatted);
        }

        /// <summary>
        /// This function is used to unsubscribe
        /// </summary>
        /// <param name="eventOperation"></param>
        public void UnsubscribeEventTopic(EventTopics eventOperation)
        {
            string eventOperationFormatted = "On" + eventOperation;
            this.Unsubscribe(eventOperationFormatted);
        }

        /// <summary>
        /// This function is used to subscribe
        /// </summary>
        /// <param name="address"></param>
        /// <param name="eventOperation"></param>
        public void SubscribeEventTopic(string address, EventTopics eventOperation)
        {
            // Same "On" naming as the callback overload, but the subscriber is identified by the
            // given address instead of by the calling client.
            string eventOperationFormatted = "On" + eventOperation;
            this.Subscribe(address, eventOperationFormatted);
        }

        /// <summary>
        /// This function is used to unsubscribe
        /// </summary>
        /// <param name="address"></param>
        /// <param name="eventOperation"></param>
        public void UnsubscribeEventTopic(string address, EventTopics eventOperation)
        {
            string eventOperationFormatted = "On" + eventOperation;
            this.Unsubscribe(address, eventOperationFormatted);
        }

        #region IReviewSubscriptionService Members

        /// <summary>
        /// Unlike SubscribeEventTopic, no "On" prefix is added here, so to match a topic subscribed
        /// through the EventTopics overloads a caller must pass the full prefixed name.
        /// </summary>
        void IReviewSubscriptionService.Subscribe(string eventOperation)
        {
            this.Subscribe(eventOperation);
        }

        void IReviewSubscriptionService.Unsubscribe(string eventOperation)
        {
            this.Unsubscribe(eventOperation);
        }

        #endregion

        #region IReviewInteroperableSubscriptionService Members

        /// <summary>
        /// Address-based counterpart of the explicit members above, likewise forwarding the
        /// operation string unchanged.
        /// </summary>
        void IReviewInteroperableSubscriptionService.Subscribe(string address, string eventOperation)
        {
            this.Subscribe(address, eventOperation);
        }

        void IReviewInteroperableSubscriptionService.Unsubscribe(string address, string eventOperation)
        {
            this.Unsubscribe(address, eventOperation);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Work Item associated with module is injected at run time
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            // The [ServiceDependency] attribute makes this setter the injection point; because the
            // instance is single, a new value changes the authentication service for every session
            // at once.
            set { m_WorkItem = value; }
        }

        #endregion
    }
}
