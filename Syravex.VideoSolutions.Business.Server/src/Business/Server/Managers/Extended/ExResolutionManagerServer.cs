/*
 * Reads video formats through VideoFormatDM, each call opening it with the current authentication
 * token, and copies only the format name and id into ExVideoFormatDC contracts. The single-format
 * lookups, current and by id, return null when the data manager finds nothing, and the list lookup
 * returns one contract per stored format.
 */
using System.Collections.Generic;

using Syravex.VideoSolutions.Business.Server.WCF.Constants;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs.Extended;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Helpers;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Domain;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Resources;
using Syravex.VideoSolutions.Services.ContentManager.Common;
using Syravex.VideoSolutions.Media.Common;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

namespace Syravex.VideoSolutions.Business.Server.Managers.Extended
{
    internal class ExResolutionManagerServer : ManagerSkeletonServer
    {
        #region Methods

        /// <summary>
        /// Gets the current video format.
        /// </summary>
        /// <returns>
        /// The current video format.
        /// </returns>
        public ExVideoFormatDC GetCurrentVideoFormat()
        {
            // Stays null when no current format is stored, and callers get null rather than an
            // empty contract.
            ExVideoFormatDC result = null;
            VideoFormatDM formatDM = new VideoFormatDM(VideoSolutions.Helpers.Security.GetAuthenticationToken());
            VideoFormatDTO format = formatDM.GetCurrentVideoFormat();

            if (format != null)
            {
                result = new ExVideoFormatDC();
                result.FormatName = format.FormatName;
                result.ObjectID = format.ID;
            }

            // Only FormatName and ID are carried over from the stored format; nothing else from
            // the DTO reaches the contract.
            return result;
        }

        /// <summary>
        /// Gets the video formats.
        /// </summary>
        /// <returns></returns>
        public List<ExVideoFormatDC> GetVideoFormats()
        {
            List<ExVideoFormatDC> result = new List<ExVideoFormatDC>();
            VideoFormatDM formatDM = new VideoFormatDM(VideoSolutions.Helpers.Security.GetAuthenticationToken());
            // Each stored format becomes one contract in the order the data manager returns them;
            // with no formats the list is empty.
            List<VideoFormatDTO> formatList = formatDM.GetAllVideoFormats();

            foreach (VideoFormatDTO formatDTO in formatList)
            {
                ExVideoFormatDC dc = new ExVideoFormatDC();
                dc.FormatName = formatDTO.FormatName;
                dc.ObjectID = formatDTO.ID;
                result.Add(dc);
            }

            return result;
        }

        /// <summary>
        /// Gets the size of the video format.
        /// </summary>
        /// <param name="aVideoFormatID">A video format ID.</param>
        /// <returns></returns>
        public ExVideoFormatDC GetVideoFormat(int aVideoFormatID)
        {
            // Null is returned when no format has the given id; the id is passed to the data
            // manager without any range check here.
            ExVideoFormatDC result = null;
            VideoFormatDM formatDM = new VideoFormatDM(VideoSolutions.Helpers.Security.GetAuthenticationToken());
            VideoFormatDTO format = formatDM.GetVideoFormat(aVideoFormatID);

            if (format != null)
            {
                result = new ExVideoFormatDC();
                result.FormatName = format.FormatName;
                result.ObjectID = format.ID;
            }

            return result;
        }
        #endregion Methods
    }
}
