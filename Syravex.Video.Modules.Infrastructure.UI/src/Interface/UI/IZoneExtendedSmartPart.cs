namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// Marks a smart part shown in a zone of an extended workspace; nothing calls a member of it.
    /// </summary>
    public interface IZoneExtendedSmartPart
    {
    }
}
