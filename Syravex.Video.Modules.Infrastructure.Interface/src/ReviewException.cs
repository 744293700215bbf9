/*
 * Wraps a ClientSDKException with a message. The SDK exception goes only into InnerExceptionSDK;
 * it is not passed to the base, so InnerException stays null.
 */
using System;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
 public   class ReviewException : Exception
    {

     private ClientSDKException m_InnerException;

        public ReviewException(ClientSDKException ex, string msg)
            : base(msg)
        {
            m_InnerException = ex;             
        }

        public ClientSDKException InnerExceptionSDK
        {
            get
            {
                return m_InnerException;
            }
        }
    }
}
