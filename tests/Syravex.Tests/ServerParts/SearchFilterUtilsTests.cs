/*
 * Checks how SearchFilterUtils turns web service search requests into data-layer filters. Each
 * test builds a request, converts it with ToDtoFilter, and compares the generated WHERE and ORDER
 * BY text and the bound parameter values. It also checks the wildcard test that tells apart
 * requests with real criteria from those without.
 */
using System.Collections;
using System.Collections.Generic;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.Video.Data.DataAccess;
using Syravex.Vms.CommonBusinessLayer;
using Xunit;

namespace Syravex.Tests.ServerParts
{
    /// <summary>
    /// The business layer's conversion of web service search requests into data-layer filters.
    /// </summary>
    public class SearchFilterUtilsTests
    {
        private static string Where<T>(DTOFilter<T> filter, ArrayList parameters) where T : DTO
        {
            return filter.WhereBuilder.GetWhereClause(parameters) + filter.WhereBuilder.GetOrderByClause();
        }

        [Fact]
        public void CameraFilter_OrsValuesAndsGroupsSkipsBadIdsAndSortsOnKnownProperties()
        {
            // CameraIDs holds the id "x", which cannot be a number; the sort list holds property
            // 99, which has no known column.
            CameraBasicSearchFilter request = new CameraBasicSearchFilter
            {
                MaximumCount = 5,
                CameraIDs = new List<CameraID> { new CameraID { ResourceID = "3" }, new CameraID { ResourceID = "x" }, new CameraID { ResourceID = "7" } },
                Names = new List<StringSearch> { new StringSearch { Text = "Door%", SearchType = StringSearchTypes.Wild }, new StringSearch { Text = "Gate" } },
                SortingInfo = new List<SortProperty<CameraBasicSearchProperties>>
                {
                    new SortProperty<CameraBasicSearchProperties> { Property = CameraBasicSearchProperties.Name, Direction = SortDirections.Descending },
                    new SortProperty<CameraBasicSearchProperties> { Property = (CameraBasicSearchProperties)99 },
                },
            };

            ArrayList parameters = new ArrayList();
            DTOFilter<CameraDTO> filter = SearchFilterUtils.ToDtoFilter(request);

            Assert.Equal(5, filter.MaxCount);
            // Trace: ids 3 and 7 are kept and x is dropped; "Door%" with Wild becomes LIKE, and
            // "Gate" with the default type becomes =. Values of one property are ORed, the
            // property groups are ANDed, the Name sort becomes camname DESC, and property 99 is
            // ignored.
            Assert.Equal(" WHERE ((camid = @w0 OR camid = @w1) AND (camname LIKE @w2 OR camname = @w3)) ORDER BY camname DESC", Where(filter, parameters));
            // The ids are bound as ints, not strings, and the names are bound unchanged, wildcard
            // included.
            Assert.Equal(new object[] { 3, 7, "Door%", "Gate" }, System.Array.ConvertAll(parameters.ToArray(), p => ((SyravexSqlParameter)p).Value));
            // A null request gives no filter at all.
            Assert.Null(SearchFilterUtils.ToDtoFilter((CameraBasicSearchFilter)null));
        }

        [Fact]
        public void RecorderFilter_AlwaysKeepsOnlyActiveRecorders()
        {
            ArrayList parameters = new ArrayList();
            DTOFilter<RecorderDTO> wildcard = SearchFilterUtils.ToDtoFilter(new RecorderSearchFilter());
            // An empty request still gets the isactive condition, bound to true.
            Assert.Equal(" WHERE isactive = @w0", Where(wildcard, parameters));
            Assert.Equal(true, ((SyravexSqlParameter)parameters[0]).Value);

            // The list is cleared so the second filter's @w0 lines up with index 0 again.
            parameters.Clear();
            RecorderSearchFilter request = new RecorderSearchFilter
            {
                RecorderIDs = new List<RecorderID> { new RecorderID { ResourceID = "4" } },
                IPAddresses = new List<StringSearch> { new StringSearch { Text = "127.0.0.%", SearchType = StringSearchTypes.Wild } },
                Descriptions = new List<StringSearch> { new StringSearch { Text = "Lobby" } },
                SortingInfo = new List<SortProperty<RecorderSearchProperties>> { new SortProperty<RecorderSearchProperties> { Property = RecorderSearchProperties.RecorderID } },
            };
            // A property with one value gets no inner parentheses, isactive is ANDed in last, and
            // a RecorderID sort with no direction set becomes recid ASC.
            Assert.Equal(" WHERE (recid = @w0 AND ipaddress LIKE @w1 AND recdesc = @w2 AND isactive = @w3) ORDER BY recid ASC",
                Where(SearchFilterUtils.ToDtoFilter(request), parameters));
        }

        [Fact]
        public void IsWildcardFilter_TrueOnlyWithoutCriteria()
        {
            // Null requests and empty lists count as wildcards.
            Assert.True(SearchFilterUtils.IsWildcardFilter((CameraBasicSearchFilter)null));
            Assert.True(SearchFilterUtils.IsWildcardFilter(new CameraBasicSearchFilter { CameraIDs = new List<CameraID>() }));
            Assert.False(SearchFilterUtils.IsWildcardFilter(new CameraBasicSearchFilter { Names = new List<StringSearch> { new StringSearch { Text = "a" } } }));

            // Sorting alone is no criterion, so this request is still a wildcard.
            Assert.True(SearchFilterUtils.IsWildcardFilter(new RecorderSearchFilter
            {
                SortingInfo = new List<SortProperty<RecorderSearchProperties>> { new SortProperty<RecorderSearchProperties>() },
            }));
            Assert.False(SearchFilterUtils.IsWildcardFilter(new RecorderSearchFilter { Descriptions = new List<StringSearch> { new StringSearch { Text = "a" } } }));
        }
    }
}
