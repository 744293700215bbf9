using System;
using System.Collections.Generic;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.Constants;
using Syravex.VideoSolutions.Business.Client.WCF.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.WCF.BusinessServices
{
    /// <summary>
    /// The channels one manager opened to its site's business services, each joined to the
    /// site's login session. A channel is opened on first use and reopened after it failed.
    /// </summary>
    internal sealed class SessionChannels
    {
        private readonly Dictionary<Type, ICommunicationObject> m_Channels = new Dictionary<Type, ICommunicationObject>();
        private readonly object m_Lock = new object();

        /// <summary>
        /// Calls the service <typeparamref name="TService"/> (named <paramref name="_serviceName"/>
        /// under the site's endpoint) of <paramref name="_site"/>; failures come out as SDK exceptions.
        /// </summary>
        public TResult Call<TService, TResult>(NextivaSite _site, string _serviceName, Func<TService, TResult> _call) where TService : class, ISessionService
        {
            TService channel = Get<TService>(_site, _serviceName);
            try
            {
                // One call at a time on a channel: Mono's net.tcp session channel can hand one
                // call's reply to another call running beside it.
                lock (channel)
                {
                    return _call(channel);
                }
            }
            catch (Exception ex) when (ex is FaultException || ClientSDKFaults.IsServiceFailure(ex))
            {
                if (!(ex is FaultException))
                {
                    Drop(typeof(TService));
                }
                throw ClientSDKFaults.Translate(ex);
            }
        }

        /// <summary>
        /// Closes every channel.
        /// </summary>
        public void CloseAll()
        {
            lock (m_Lock)
            {
                foreach (ICommunicationObject channel in m_Channels.Values)
                {
                    Close(channel);
                }
                m_Channels.Clear();
            }
        }

        /// <summary>
        /// Closes <paramref name="_channel"/>, or aborts it when it cannot close.
        /// </summary>
        public static void Close(object _channel)
        {
            ICommunicationObject channel = _channel as ICommunicationObject;
            if (channel == null)
            {
                return;
            }
            try
            {
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
            catch (Exception)
            {
                channel.Abort();
            }
        }

        private TService Get<TService>(NextivaSite _site, string _serviceName) where TService : class, ISessionService
        {
            lock (m_Lock)
            {
                ICommunicationObject existing;
                if (m_Channels.TryGetValue(typeof(TService), out existing) && existing.State == CommunicationState.Opened)
                {
                    return (TService)existing;
                }
                TService created = _site.CreateChannel<TService>(_serviceName);
                SessionResumeStatus status;
                try
                {
                    status = created.ResumeSession(_site.SessionID);
                }
                catch (Exception ex) when (ex is FaultException || ClientSDKFaults.IsServiceFailure(ex))
                {
                    Close(created);
                    throw ClientSDKFaults.Translate(ex);
                }
                if (status == SessionResumeStatus.Failed)
                {
                    Close(created);
                    throw new NextivaSiteMustBeLoggedException();
                }
                m_Channels[typeof(TService)] = (ICommunicationObject)created;
                return created;
            }
        }

        private void Drop(Type _service)
        {
            lock (m_Lock)
            {
                ICommunicationObject channel;
                if (m_Channels.TryGetValue(_service, out channel))
                {
                    m_Channels.Remove(_service);
                    Close(channel);
                }
            }
        }
    }
}
