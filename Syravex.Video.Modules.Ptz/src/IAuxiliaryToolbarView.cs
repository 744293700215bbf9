/*
 * Write-only view contract through which a presenter sets the auxiliary count limit.
 */
namespace Syravex.Video.Modules.Ptz
{
    public interface IAuxiliaryToolbarView
    {
        int MaxAuxiliaries
        {
            set;
        }
    }
}
