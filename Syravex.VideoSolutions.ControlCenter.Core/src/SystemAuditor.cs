/*
 * Forwards audit messages to the shared ServicesManager through a lazily created instance, and
 * reports any exception through UIExceptionManager.PublishNow instead of letting it reach the
 * caller.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Resources;
using Syravex.VideoSolutions.Business.Services.Common;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class SystemAuditor
    {
        private static SystemAuditor m_instance;
        private ServicesManager m_servicesMan = ServicesManager.GetInstance();

        public SystemAuditor()
        {
        }

        public static SystemAuditor GetInstance()
        {
            if( m_instance == null )
            {
                m_instance = new SystemAuditor();
            }

            return m_instance;
        }

        /// <summary>
        /// Nothing is sent when the ServicesManager field is null; that field is read once, when
        /// the instance is built.
        /// </summary>
        public void Audit(ExtendedMessageInfo msg)
        {
            try
            {
                if (m_servicesMan != null)
                {
                    m_servicesMan.Audit(msg);
                }
            }
            catch (Exception exp)
            {
                UIExceptionManager.PublishNow(this, exp);
            }
        }
    }
}
