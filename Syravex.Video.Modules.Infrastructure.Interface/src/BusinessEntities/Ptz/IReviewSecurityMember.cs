namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz
{
    /// <summary>
    /// The user or group holding a PTZ camera.
    /// </summary>
    public interface IReviewSecurityMember : IExtensibleObject
    {
        string ResourceID { get; set; }

        string Name { get; set; }

        int UniquID { get; }
    }
}
