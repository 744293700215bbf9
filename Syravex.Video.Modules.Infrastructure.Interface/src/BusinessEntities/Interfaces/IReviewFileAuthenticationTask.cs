/*
 * A review task that carries the path of a file to authenticate.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewFileAuthenticationTask : IReviewTask, IReviewObject, IExtensibleObject
    {
        string FilePath { get; set; }
    }
}
