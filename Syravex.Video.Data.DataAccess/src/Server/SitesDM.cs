using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Reads the sites the site's database knows.
    /// </summary>
    public class Sites : DataAccessBase, ISites
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public Sites(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <inheritdoc/>
        public string GetMainSiteMultiSitesName()
        {
            return CallGetScalar("SELECT site_name FROM sites2 WHERE is_main", null) as string ?? string.Empty;
        }
    }

    /// <summary>
    /// Reads the site's computers (its recorders, as proc_GetComputerById reads one).
    /// </summary>
    public class Computers : DataAccessBase, IComputers
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public Computers(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <inheritdoc/>
        public GetComputerDS GetComputers()
        {
            return (GetComputerDS)CallReader(new GetComputerDS(), "SELECT recid AS compid, recname AS compname, recdesc AS compdesc, ipaddress AS ipaddr FROM recorders ORDER BY recid", null);
        }
    }
}
