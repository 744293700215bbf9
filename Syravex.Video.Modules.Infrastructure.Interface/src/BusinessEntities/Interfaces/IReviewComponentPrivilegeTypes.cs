/*
 * Gives one read-only privilege per component kind: camera, map, monitor, output relay, salvo,
 * sites and tour.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewComponentPrivilegeTypes
    {
        IReviewPrivilege Camera { get; }
        IReviewPrivilege Map { get; }
        IReviewPrivilege Monitor { get; }
        IReviewPrivilege OutputRelay { get; }
        IReviewPrivilege Salvo { get; }
        IReviewPrivilege Sites { get; }
        IReviewPrivilege Tour { get; }
    }
}
