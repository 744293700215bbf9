/*
 * Holds the remote address group operations of the server. Every public method returns null
 * without reading or writing any store, and the private initializer has an empty body.
 */
using System;
using System.Collections.Generic;

using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs.Extended;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.General;
using Syravex;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Domain;
using Syravex.VideoSolutions.Diagnostics.Auditing;

namespace Syravex.VideoSolutions.Business.Server.Managers.Extended
{
    internal class ExRemoteAddressesManagerServer : ManagerSkeletonServer
    {
        #region Methods system address
        /// <summary>
        /// GetSystemRemoteAddressGroup
        /// </summary>
        /// <returns>Always null.</returns>
        public ExRemoteAddressGroupDC GetSystemRemoteAddressGroup()
        {
            return null;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Has an empty body and is not called from the methods shown here.
        /// </summary>
        private void InitializeRemoteAddresses(ExRemoteAddressGroupDC group)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saves the remote address group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="removedAddresses">The removed addresses.</param>
        /// <returns>Always null.</returns>
        public ExRemoteAddressGroupDC Save(ExRemoteAddressGroupDC group, List<Guid> removedAddresses)
        {
            return null;

        }



        #endregion
    }
}
