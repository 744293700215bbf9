namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// A privilege as the client sees it: its id and name, with the backend privilege kept in
    /// ExtensionData by ReviewPrivilegeEntityTranslator.
    /// </summary>
    public interface IReviewPrivilege : IReviewObject, IExtensibleObject
    {
    }
}
