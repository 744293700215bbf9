/*
 * Adds no members; serves as a distinct media content type in the known-type lists.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class FileMediaContentInfo : MediaContentInfo
    {
    }
}
