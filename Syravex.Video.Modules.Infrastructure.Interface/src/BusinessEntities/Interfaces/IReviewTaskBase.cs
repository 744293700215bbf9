namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// A unit of work the client runs (export, disc write, file authentication); the task
    /// manager service finds it by its ResourceID.
    /// </summary>
    public interface IReviewTask : IReviewObject, IExtensibleObject
    {
    }
}
