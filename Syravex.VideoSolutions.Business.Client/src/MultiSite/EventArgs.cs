using System;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// One site's result of a dispatched call is available.
    /// </summary>
    public class ResultAvailableEventArgs : EventArgs
    {
        /// <summary>
        /// The result at <paramref name="_resultIndex"/> is available.
        /// </summary>
        public ResultAvailableEventArgs(int _resultIndex)
        {
            ResultIndex = _resultIndex;
        }

        /// <summary>
        /// Index of the result (the site's place in the dispatcher's Managers).
        /// </summary>
        public int ResultIndex { get; private set; }
    }

    /// <summary>
    /// Every site's call of a dispatched call has finished.
    /// </summary>
    public class OperationCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// The dispatched call has finished; <paramref name="_isCancelled"/> tells whether the
        /// dispatcher was cancelled first.
        /// </summary>
        public OperationCompletedEventArgs(bool _isCancelled)
        {
            IsCancelled = _isCancelled;
        }

        /// <summary>
        /// True if the dispatcher was cancelled before the calls finished.
        /// </summary>
        public bool IsCancelled { get; private set; }
    }

    /// <summary>
    /// A site refused the login of <see cref="IMultiSiteHelper.PerformLogin"/>.
    /// </summary>
    public class AuthenticationFailedEventArgs : EventArgs, IAuthenticationFailedEventArgs
    {
        /// <summary>
        /// The login to <paramref name="_site"/> (known as <paramref name="_siteID"/>) failed with
        /// <paramref name="_exception"/>.
        /// </summary>
        public AuthenticationFailedEventArgs(string _siteID, INextivaSite _site, IClientSDKException _exception)
        {
            SiteID = _siteID;
            Site = _site;
            Exception = _exception;
        }

        /// <inheritdoc/>
        public string SiteID { get; private set; }

        /// <inheritdoc/>
        public INextivaSite Site { get; private set; }

        /// <inheritdoc/>
        public IClientSDKException Exception { get; private set; }
    }

    /// <summary>
    /// The endpoints a site is reached at.
    /// </summary>
    public interface ISiteEndPoints
    {
        /// <summary>
        /// The endpoint URIs, the one used first at index 0.
        /// </summary>
        string[] Uris { get; }
    }

    /// <summary>
    /// The endpoints of a site known to a <see cref="MultiSiteHelper"/>.
    /// </summary>
    internal class SiteEndPoints : ISiteEndPoints
    {
        public SiteEndPoints(params string[] _uris)
        {
            Uris = _uris;
        }

        public string[] Uris { get; private set; }
    }

    /// <summary>
    /// One site's outcome of a dispatched call: what the manager returned, or the error it threw.
    /// </summary>
    public interface IExecutionResult
    {
        /// <summary>
        /// The value the manager method returned (null for void methods or on error).
        /// </summary>
        object Result { get; }

        /// <summary>
        /// The error the call ended with, or null.
        /// </summary>
        Exception Exception { get; }
    }
}
