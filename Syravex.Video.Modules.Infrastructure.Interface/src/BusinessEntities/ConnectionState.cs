/*
 * Whether a connection is up; Connected is the zero default.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public enum ConnectionState
    {
        Connected,
        Disconnected
    }
}
