/*
 * Describes a salvo as an identifier plus an array of salvo items.
 */
namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface ISalvoInfo
    {
        string Id { get; set; }
        ISalvoItemInfo[] SalvoItems { get; set; }
    }
}
