/*
 * Contract for controls that set up their own skin on request.
 */
namespace Syravex.Video.Modules.Infrastructure.UI.Interfaces
{
    public interface ISkinnableControl
    {
        void InitSkin();
    }
}
