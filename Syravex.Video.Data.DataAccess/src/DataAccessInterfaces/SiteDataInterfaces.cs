using Syravex.Video.Data.TypedDataSet;

namespace Syravex.Video.Data.DataAccessInterfaces
{
    /// <summary>
    /// The sites known to the site's database.
    /// </summary>
    public interface ISites
    {
        /// <summary>The name the main site has among the sites of a multi-site system; empty when none is stored.</summary>
        string GetMainSiteMultiSitesName();
    }

    /// <summary>
    /// The computers (recorders and servers) of the site.
    /// </summary>
    public interface IComputers
    {
        /// <summary>The computers, with their names and addresses.</summary>
        GetComputerDS GetComputers();
    }
}
