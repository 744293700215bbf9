/*
 * Contract for an overlay tied to a player that either shows one of three lock states or hides.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// Each value is set explicitly, so reordering the members does not change their numbers.
    /// </summary>
    public enum PtzLockOverlayStatus
    {
        Locked = 0,
        UnLocked = 1,
        InUse = 2
    }

    public interface IPtzLockOverlayView
    {
        void Show(PtzLockOverlayStatus status);
        void Hide();
        IPlayer Player { get;}
    }
}
