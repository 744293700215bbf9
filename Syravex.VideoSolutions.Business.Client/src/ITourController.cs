/*
 * Declares a dual COM interface for a tour: opening one, closing it, pausing, resuming, and moving
 * to the previous or next entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.BusinessServices;
using Syravex.VideoSolutions.Business.Client.WCF.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.Filters;
using Syravex.VideoSolutions.Business.Client.WCF.Eventing;
using Syravex.VideoSolutions.Business.Client.WCF.Eventing.CallbackArgs;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The fixed Guid and dual interface type let COM clients bind early through the vtable or late
    /// through IDispatch by DispId.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("9F77F520-9F59-4431-88AB-393A26810E61")]
    public interface ITourController
    {
        /// <summary>
        /// Obsolete with error set to false, so callers still compile but get a warning pointing to
        /// INextivaVideoControl.Open.
        /// </summary>
        [Obsolete("Client applications should use the INextivaVideoControl.Open method with Nextiva 6.0 and newer versions.", false)]
        [DispId(1)]
        void Open(ITour tour);
        [DispId(2)]
        void Close();
        [DispId(3)]
        void Pause();
        [DispId(4)]
        void Resume();
        [DispId(5)]
        void Previous();
        [DispId(6)]
        void Next();
    }

}
