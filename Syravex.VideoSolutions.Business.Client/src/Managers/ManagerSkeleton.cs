using System;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.BusinessServices;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// Base of every manager a site hands out through <see cref="NextivaSite.GetObject"/>. It
    /// holds the manager's site and the channels the manager opened on that site's session;
    /// Login lets the manager call its site and Logout closes the channels.
    /// </summary>
    public abstract class ManagerSkeleton : ExpandoSkeleton, IManager
    {
        private readonly SessionChannels m_Channels = new SessionChannels();
        private bool m_LoggedIn;

        /// <summary>
        /// The site this manager works on.
        /// </summary>
        public NextivaSite NextivaSite { get; internal set; }

        INextivaSite IManager.NextivaSite
        {
            get { return NextivaSite; }
        }

        /// <summary>
        /// True between Login and Logout.
        /// </summary>
        public bool IsLoggedIn
        {
            get { return m_LoggedIn; }
        }

        internal virtual void Initialize()
        {
        }

        internal void Login()
        {
            if (NextivaSite == null || NextivaSite.NextivaSiteStatus != NextivaStatus.Connected)
            {
                throw new NextivaSiteMustBeLoggedException();
            }
            m_LoggedIn = true;
        }

        internal void Logout()
        {
            m_LoggedIn = false;
            m_Channels.CloseAll();
        }

        /// <summary>
        /// Calls the site's service <typeparamref name="TService"/> on the site's session.
        /// </summary>
        internal TResult Call<TService, TResult>(string _serviceName, Func<TService, TResult> _call) where TService : class, ISessionService
        {
            if (!m_LoggedIn)
            {
                throw new NextivaSiteMustBeLoggedException();
            }
            return m_Channels.Call(NextivaSite, _serviceName, _call);
        }
    }
}
