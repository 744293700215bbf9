/*
 * Declares the content manager operations used to find recorded media for a source over a UTC time
 * range. The FindMedia overloads add flags that allow files still being recorded and request
 * optimized results. The other members check whether media exists, list recorders holding it,
 * return energy data and report the available recording range.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Services.Common;
namespace Syravex.VideoSolutions.Services.ContentManager.Common
{
    public interface IContentManagerInternal
    {
        MediaData FindMediaOnOtherRecorders(int sourceId, DateTime utcStart, DateTime utcEnd, int requestingRecorderId);
        MediaData FindMedia(int sourceId, DateTime utcStart, DateTime utcEnd);
        MediaData FindMedia(int sourceId, DateTime utcStart, DateTime utcEnd, bool allowRetrieveOfFilesBeingRecorded);
        MediaData FindMedia(int sourceId, DateTime utcStart, DateTime utcEnd, bool allowRetrieveOfFilesBeingRecorded, bool optimized);
        bool DoesMediaExist(int sourceId, DateTime utcStart, DateTime utcEnd);
        /// <summary>
        /// Adds results to the caller's list through ref instead of returning a new one.
        /// </summary>
        void GetRecorderList(int sourceId, DateTime utcStart, DateTime utcEnd, ref List<int> recorderList);
        byte[] GetEnergyData(int sourceId, DateTime utcStart, DateTime utcEnd);
        void GetAvailableRecordingsRange(int sourceId, out DateTime utcStart, out DateTime utcEnd);
    }
}
