namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// A user named on an entity (bookmark owner, investigation author, alarm acknowledger).
    /// </summary>
    public interface IReviewUserData : IExtensibleObject
    {
        string ResourceID { get; set; }

        string Name { get; set; }
    }

    /// <summary>
    /// The user signed in to a site.
    /// </summary>
    public interface IReviewUser : IReviewObject, IExtensibleObject
    {
        string ResourceId { get; set; }

        new string Name { get; set; }
    }
}
