using System;
using System.Collections.Generic;

using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Reads the site's recorders from the database.
    /// </summary>
    public class Recording : DataAccessBase
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public Recording(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// The recorders <paramref name="filter"/> selects, in its order (all of them for a null filter).
        /// </summary>
        public List<RecorderDTO> GetRecorders(DTOFilter<RecorderDTO> filter)
        {
            return filter == null
                ? LegacyRetrieveData<RecorderDTO>(null, 0)
                : LegacyRetrieveData<RecorderDTO>(filter.WhereBuilder, filter.MaxCount);
        }
    }
}
