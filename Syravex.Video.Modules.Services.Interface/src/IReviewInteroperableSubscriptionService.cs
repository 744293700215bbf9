/*
 * Declares a sessionful WCF contract through which a client logs in, registers an address to
 * receive events named by an operation string or by an EventTopics value, and logs out. Login is
 * the only operation that can open the session and Logout closes it, so subscription calls work
 * only between them.
 */
using System;

using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface
{
    /// <summary>
    /// SessionMode.Required forces a binding that keeps a session, which the initiating and
    /// terminating flags below rely on.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "http://schemas.syravex.com/ReviewInteropSubscription/" )]
    public interface IReviewInteroperableSubscriptionService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void Login(String username, String password);

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void Logout();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Subscribe(String address, String eventOperation);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Unsubscribe(String address, String eventOperation);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SubscribeEventTopic(String address, Data.EventTopics eventOperation);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void UnsubscribeEventTopic(String address, Data.EventTopics eventOperation);
    }
}
