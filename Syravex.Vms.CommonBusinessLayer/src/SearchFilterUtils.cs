/*
 * Turns web-service camera and recorder search filters into data-access DTO filters, and tells
 * whether a search filter has no criteria. Each ToDtoFilter copies the maximum count and maps
 * search properties to schema properties through a local dictionary. It then opens an outer And
 * block and, inside it, adds one Or block per non-empty criteria list, with one clause per entry.
 * Sorting entries then become order-by clauses, but only for properties in that dictionary. The
 * recorder version also adds an IsActive clause to every filter, and each IsWildcardFilter checks
 * the same criteria lists that its ToDtoFilter turns into clauses.
 */
using System;
using System.Collections.Generic;

namespace Syravex.Vms.CommonBusinessLayer
{
    public static class SearchFilterUtils
    {
        /// <summary>
        /// Returns null for a null filter. For example, camera IDs 5 and 7 plus one wildcard name
        /// give And( Or(CameraID = 5, CameraID = 7), Or(CameraName Like text) ).
        /// </summary>
        public static Syravex.Video.Data.DataAccess.DataTransferObjects.DTOFilter<Syravex.Video.Data.DataAccess.CameraDTO> ToDtoFilter(NextivaWS.CameraBasicSearchFilter _searchFilter)
        {
            Syravex.Video.Data.DataAccess.DataTransferObjects.DTOFilter<Syravex.Video.Data.DataAccess.CameraDTO> _result = null;
            if (_searchFilter != null)
            {
                _result = new Syravex.Video.Data.DataAccess.DataTransferObjects.DTOFilter<Video.Data.DataAccess.CameraDTO>();
                // MaximumCount is copied as is; its value is not checked here.
                _result.MaxCount = _searchFilter.MaximumCount;

                // Maps each searchable web-service property to its DTO schema property. Sorting on
                // a property missing from this map is ignored below.
                Dictionary<NextivaWS.CameraBasicSearchProperties, Syravex.Video.Data.DataAccess.DataTransferObjects.DTOProperty<Syravex.Video.Data.DataAccess.CameraDTO>> rv = new Dictionary<NextivaWS.CameraBasicSearchProperties, Video.Data.DataAccess.DataTransferObjects.DTOProperty<Video.Data.DataAccess.CameraDTO>>();
                rv.Add(NextivaWS.CameraBasicSearchProperties.CameraID, Video.Data.DataAccess.DataTransferObjects.DTOSchema<Video.Data.DataAccess.CameraDTO>.Properties["CameraID"]);
                rv.Add(NextivaWS.CameraBasicSearchProperties.Name, Video.Data.DataAccess.DataTransferObjects.DTOSchema<Video.Data.DataAccess.CameraDTO>.Properties["CameraName"]);

                // The outer And block joins the per-criterion Or groups, so when both lists are
                // given a camera has to match at least one ID and at least one name.
                using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.And))
                {
                    // A null or empty list adds no Or block, so that criterion does not narrow the
                    // result.
                    if (_searchFilter.CameraIDs != null && _searchFilter.CameraIDs.Count > 0)
                    {
                        using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.Or))
                        {
                            foreach (NextivaWS.CameraID _cameraID in _searchFilter.CameraIDs)
                            {
                                // A ResourceID that Convert.ToInt32 rejects throws, and the empty
                                // catch skips it, so that entry adds no clause while the other IDs
                                // still do.
                                try
                                {
                                    int _cameraIDInt = Convert.ToInt32(_cameraID.ResourceID);
                                    _result.AddClause(rv[NextivaWS.CameraBasicSearchProperties.CameraID], Video.Data.DataAccess.SqlOperators.Equal, _cameraIDInt);
                                }
                                catch { }
                            }
                        }
                    }

                    if (_searchFilter.Names != null && _searchFilter.Names.Count > 0)
                    {
                        using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.Or))
                        {
                            foreach (NextivaWS.StringSearch _search in _searchFilter.Names)
                            {
                                // Wild searches use Like and every other search type uses Equal.
                                // The text is passed unchanged, and no wildcard characters are
                                // added here.
                                _result.AddClause(rv[NextivaWS.CameraBasicSearchProperties.Name], _search.SearchType == NextivaWS.StringSearchTypes.Wild
                                    ? Syravex.Video.Data.DataAccess.SqlOperators.Like : Video.Data.DataAccess.SqlOperators.Equal, _search.Text);
                            }
                        }
                    }
                }

                // A null SortingInfo adds no ordering. Otherwise the entries are added in list
                // order.
                if (_searchFilter.SortingInfo != null)
                {
                    for (int i = 0; i < _searchFilter.SortingInfo.Count; i++)
                    {
                        NextivaWS.SortProperty<NextivaWS.CameraBasicSearchProperties> _srtProperty = _searchFilter.SortingInfo[i];
                        // Any direction other than Ascending becomes Desc.
                        Syravex.Video.Data.DataAccess.Helpers.SqlDirection _direction = _srtProperty.Direction == NextivaWS.SortDirections.Ascending
                            ? Syravex.Video.Data.DataAccess.Helpers.SqlDirection.Asc : Syravex.Video.Data.DataAccess.Helpers.SqlDirection.Desc;

                        if (rv.ContainsKey(_srtProperty.Property))
                            _result.AddOrderByClause(rv[_srtProperty.Property], _direction);
                    }
                }
            }

            // This is null only when the input filter was null.
            return _result;
        }

        /// <summary>
        /// Returns true for a null filter, or for one whose CameraIDs and Names are both null or
        /// empty. MaximumCount and SortingInfo play no part, so a filter with only SortingInfo set
        /// still counts as a wildcard.
        /// </summary>
        public static bool IsWildcardFilter(NextivaWS.CameraBasicSearchFilter _searchFilter)
        {
            if (_searchFilter == null)
                return true;
            if ((_searchFilter.CameraIDs == null || _searchFilter.CameraIDs.Count == 0))
            {
                if ((_searchFilter.Names == null || _searchFilter.Names.Count == 0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recorder counterpart of the camera method. It has the same null result, max count and
        /// sorting, but four searchable properties and an IsActive clause that is always added.
        /// </summary>
        public static Syravex.Video.Data.DataAccess.DataTransferObjects.DTOFilter<Syravex.Video.Data.DataAccess.RecorderDTO> ToDtoFilter(NextivaWS.RecorderSearchFilter _searchFilter)
        {
            Syravex.Video.Data.DataAccess.DataTransferObjects.DTOFilter<Syravex.Video.Data.DataAccess.RecorderDTO> _result = null;
            if (_searchFilter != null)
            {
                _result = new Syravex.Video.Data.DataAccess.DataTransferObjects.DTOFilter<Video.Data.DataAccess.RecorderDTO>();
                _result.MaxCount = _searchFilter.MaximumCount;

                Dictionary<NextivaWS.RecorderSearchProperties, Syravex.Video.Data.DataAccess.DataTransferObjects.DTOProperty<Syravex.Video.Data.DataAccess.RecorderDTO>> rv = new Dictionary<NextivaWS.RecorderSearchProperties, Video.Data.DataAccess.DataTransferObjects.DTOProperty<Video.Data.DataAccess.RecorderDTO>>();
                // Recorder IDs map to the schema property "ID", not to a name like the cameras'
                // "CameraID".
                rv.Add(NextivaWS.RecorderSearchProperties.RecorderID, Video.Data.DataAccess.DataTransferObjects.DTOSchema<Video.Data.DataAccess.RecorderDTO>.Properties["ID"]);
                rv.Add(NextivaWS.RecorderSearchProperties.Name, Video.Data.DataAccess.DataTransferObjects.DTOSchema<Video.Data.DataAccess.RecorderDTO>.Properties["RecorderName"]);
                rv.Add(NextivaWS.RecorderSearchProperties.Description, Video.Data.DataAccess.DataTransferObjects.DTOSchema<Video.Data.DataAccess.RecorderDTO>.Properties["RecorderDescription"]);
                rv.Add(NextivaWS.RecorderSearchProperties.IPAddress, Video.Data.DataAccess.DataTransferObjects.DTOSchema<Video.Data.DataAccess.RecorderDTO>.Properties["IPAddress"]);

                using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.And))
                {
                    // Each entry's ResourceID is converted to an integer as in the camera filter,
                    // and entries that fail conversion are skipped without error.
                    if (_searchFilter.RecorderIDs != null && _searchFilter.RecorderIDs.Count > 0)
                    {
                        using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.Or))
                        {
                            foreach (NextivaWS.RecorderID _cameraID in _searchFilter.RecorderIDs)
                            {
                                try
                                {
                                    int _cameraIDInt = Convert.ToInt32(_cameraID.ResourceID);
                                    _result.AddClause(rv[NextivaWS.RecorderSearchProperties.RecorderID], Video.Data.DataAccess.SqlOperators.Equal, _cameraIDInt);
                                }
                                catch { }
                            }
                        }
                    }

                    // IP addresses, names and descriptions each become their own Or group, using
                    // Like for Wild searches and Equal otherwise.
                    if (_searchFilter.IPAddresses != null && _searchFilter.IPAddresses.Count > 0)
                    {
                        using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.Or))
                        {
                            foreach (NextivaWS.StringSearch _search in _searchFilter.IPAddresses)
                            {
                                _result.AddClause(rv[NextivaWS.RecorderSearchProperties.IPAddress], _search.SearchType == NextivaWS.StringSearchTypes.Wild
                                    ? Syravex.Video.Data.DataAccess.SqlOperators.Like : Video.Data.DataAccess.SqlOperators.Equal, _search.Text);
                            }
                        }
                    }

                    if (_searchFilter.Names != null && _searchFilter.Names.Count > 0)
                    {
                        using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.Or))
                        {
                            foreach (NextivaWS.StringSearch _search in _searchFilter.Names)
                            {
                                _result.AddClause(rv[NextivaWS.RecorderSearchProperties.Name], _search.SearchType == NextivaWS.StringSearchTypes.Wild
                                    ? Syravex.Video.Data.DataAccess.SqlOperators.Like : Video.Data.DataAccess.SqlOperators.Equal, _search.Text);
                            }
                        }
                    }

                    if (_searchFilter.Descriptions != null && _searchFilter.Descriptions.Count > 0)
                    {
                        using (_result.BeginBlock(Video.Data.DataAccess.SqlLinkOperators.Or))
                        {
                            foreach (NextivaWS.StringSearch _search in _searchFilter.Descriptions)
                            {
                                _result.AddClause(rv[NextivaWS.RecorderSearchProperties.Description], _search.SearchType == NextivaWS.StringSearchTypes.Wild
                                    ? Syravex.Video.Data.DataAccess.SqlOperators.Like : Video.Data.DataAccess.SqlOperators.Equal, _search.Text);
                            }
                        }
                    }

                    // This block is added even when every criteria list is empty, so a filter with
                    // no search fields still carries IsActive = true.
                    using (_result.BeginBlock())
                    {
                        _result.AddClause(Video.Data.DataAccess.DataTransferObjects.DTOSchema<Video.Data.DataAccess.RecorderDTO>.Properties["IsActive"], Syravex.Video.Data.DataAccess.SqlOperators.Equal, true);
                    }
                }

                // Sorting works as in the camera filter: unmapped properties are skipped and any
                // non-Ascending direction means Desc.
                if (_searchFilter.SortingInfo != null)
                {
                    for (int i = 0; i < _searchFilter.SortingInfo.Count; i++)
                    {
                        NextivaWS.SortProperty<NextivaWS.RecorderSearchProperties> _srtProperty = _searchFilter.SortingInfo[i];
                        Syravex.Video.Data.DataAccess.Helpers.SqlDirection _direction = _srtProperty.Direction == NextivaWS.SortDirections.Ascending
                            ? Syravex.Video.Data.DataAccess.Helpers.SqlDirection.Asc : Syravex.Video.Data.DataAccess.Helpers.SqlDirection.Desc;

                        if (rv.ContainsKey(_srtProperty.Property))
                            _result.AddOrderByClause(rv[_srtProperty.Property], _direction);
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Unlike the camera version, all four criteria lists must be null or empty. The IsActive
        /// clause that ToDtoFilter always adds is not considered, so a filter judged wildcard here
        /// is still restricted by IsActive once converted.
        /// </summary>
        public static bool IsWildcardFilter(NextivaWS.RecorderSearchFilter _searchFilter)
        {
            if (_searchFilter == null)
                return true;
            if ((_searchFilter.RecorderIDs == null || _searchFilter.RecorderIDs.Count == 0) &&
                (_searchFilter.Names == null || _searchFilter.Names.Count == 0) &&
                (_searchFilter.IPAddresses == null || _searchFilter.IPAddresses.Count == 0) &&
                (_searchFilter.Descriptions == null || _searchFilter.Descriptions.Count == 0))
            {
                return true;
            }
            return false;
        }
    }
}
