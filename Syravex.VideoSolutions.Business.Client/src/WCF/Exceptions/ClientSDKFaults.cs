using System;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.DataContractImplementations;

namespace Syravex.VideoSolutions.Business.Client.WCF.Exceptions
{
    /// <summary>
    /// Turns what a CSDK_WCF call failed with into the client SDK's own exceptions.
    /// </summary>
    internal static class ClientSDKFaults
    {
        /// <summary>
        /// The SDK exception for <paramref name="_ex"/>: a fault carrying an SDK error becomes that
        /// error; a lost or timed-out connection a general error; anything else is returned as is.
        /// </summary>
        public static Exception Translate(Exception _ex)
        {
            FaultException<ClientSDKExceptionNutshell> fault = _ex as FaultException<ClientSDKExceptionNutshell>;
            if (fault != null)
            {
                return new ClientSDKException(fault.Detail.ErrorCode, fault.Detail.Message, fault);
            }
            if (_ex is CommunicationException || _ex is TimeoutException)
            {
                return new GeneralErrorException(_ex);
            }
            return _ex;
        }

        /// <summary>
        /// True for the failures <see cref="Translate"/> turns into SDK exceptions.
        /// </summary>
        public static bool IsServiceFailure(Exception _ex)
        {
            return _ex is CommunicationException || _ex is TimeoutException;
        }
    }
}
