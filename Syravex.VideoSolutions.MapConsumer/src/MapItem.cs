using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;

namespace Syravex.VideoSolutions.MapConsumer.Map
{
    /// <summary>The maps of a site, read from the site's database.</summary>
    public class MapItem
    {
        /// <summary>The maps of <paramref name="site"/> (the connected site, whose database the control center is set to).</summary>
        public MapItem(Site site)
        {
        }

        /// <summary>The maps, building by building.</summary>
        public MapLsDS.MapLsDataTable LoadByBuilding()
        {
            return new MapsDM(VulcanSdkDalManager.Instance.Token).GetMapsByBuilding().MapLs;
        }
    }
}
