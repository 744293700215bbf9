/*
 * Declares Identify, which takes an enable flag and returns a bool.
 */
namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface IIdentifiable
    {
        bool Identify(bool enable);
    }
}
