using System;

namespace Syravex.VideoSolutions.Business.Services.Common.Troubleshooting.ComponentLookup
{
    /// <summary>
    /// One component found by <see cref="ITroubleshooting.LookupComponents"/>.
    /// </summary>
    [Serializable]
    public class ResultSet
    {
    }

    /// <summary>
    /// What the query of <see cref="ITroubleshooting.LookupComponents"/> is matched against.
    /// </summary>
    [Serializable]
    public enum QueryType
    {
    }
}
