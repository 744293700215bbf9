namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.Privileges
{
    /// <summary>
    /// A parameter of a privilege, identified like every review object.
    /// </summary>
    public interface IReviewPrivilegeParameter : IReviewObject, IExtensibleObject
    {
    }
}
