/*
 * Collects camera search criteria around a wrapped ICameraFilter: camera names, each with a
 * FilterStringSearchType, camera resource IDs and a maximum result count. Callers add names and
 * IDs one at a time. Internal properties expose the wrapped filter and the collected values within
 * the assembly. ClearFiltering empties the names and IDs but keeps the wrapped filter and the
 * limit.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Cameras.BusinessEntities
{
    public class ReviewCameraFilter : IReviewCameraFilter
    {

        ICameraFilter m_Filter;
        /// <summary>
        /// Keyed by name, so adding the same camera name twice makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        Dictionary<string, FilterStringSearchType> m_CameraNames = new Dictionary<string, FilterStringSearchType>();
        /// <summary>
        /// A list, so duplicate IDs are kept.
        /// </summary>
        List<string> m_CameraIDs = new List<string>();
        int m_MaximumNumberOfReturnedObjects;

        public ReviewCameraFilter(ICameraFilter filter)
        {
            m_Filter = filter;
        }

        public void AddCameraNameToFiltering(string _cameraName)
        {
            // This name-only overload uses LikeContains matching.
            m_CameraNames.Add(_cameraName, FilterStringSearchType.LikeContains);
        }

        public void AddCameraNameToFiltering(string _cameraName, FilterStringSearchType searchType)
        {
            m_CameraNames.Add(_cameraName, searchType);
        }

        public void AddCameraResourceIDToFiltering(string _resourceID)
        {
            m_CameraIDs.Add(_resourceID);
        }

        public int MaximumNumberOfReturnedObjects
        {
            get { return m_MaximumNumberOfReturnedObjects; }
            set { m_MaximumNumberOfReturnedObjects = value; }
        }

        public void ClearFiltering()
        {
            m_CameraNames.Clear();
            m_CameraIDs.Clear();
        }

        public void ClearSorting()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        internal ICameraFilter Filter
        {
            get { return m_Filter; }
        }

        internal IEnumerable<string> CameraResourceIDs
        {
            get { return m_CameraIDs; }
        }

        internal Dictionary<string, FilterStringSearchType> CameraNames
        {
            get { return m_CameraNames; }
        }
    }
}
