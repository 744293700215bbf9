/*
 * Serializable grid position and name of one player tile.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A single Tile in the player
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class CellInfo
    {
        /// <summary>
        /// Only constructor; DataContractSerializer creates instances without calling any
        /// constructor, so deserialization works even without a parameterless one.
        /// </summary>
        public CellInfo(int x, int y, string name)
        {
            X = x;
            Y = y;
            Name = name;
        }

        [DataMember]
        public int X { get; set; }

        [DataMember]
        public int Y { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

}
