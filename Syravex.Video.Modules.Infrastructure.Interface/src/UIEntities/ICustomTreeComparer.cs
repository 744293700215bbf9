/*
 * Declares a sort-direction switch for custom tree comparers.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.UIEntities
{
    public interface ICustomTreeComparer
    {
        bool Ascending { get; set; }
    }
}
