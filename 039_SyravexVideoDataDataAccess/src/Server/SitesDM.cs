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
            return CallGetScalar("SELECT multisitesname FROM sites WHERE ismainsite", null) as string ?? string.Empty;
        }
    }

    /// <summary>
    /// Reads the site's computers.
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
            return (GetComputerDS)CallReader(new GetComputerDS(), "SELECT compid, compname, ipaddr FROM computers ORDER BY compid", null);
        }
    }
}
