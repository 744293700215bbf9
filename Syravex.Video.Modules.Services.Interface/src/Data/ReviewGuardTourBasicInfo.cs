/*
 * Guard-tour ID extended with a display name; KnownType lets the fuller ReviewGuardTourInfo travel
 * where this basic type is declared.
 */
using System.Runtime.Serialization;

using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(ReviewGuardTourInfo))]
    public class ReviewGuardTourBasicInfo : ReviewGuardTourID
    {
        [DataMember]
        public string Name { get; set; }
    }
}
