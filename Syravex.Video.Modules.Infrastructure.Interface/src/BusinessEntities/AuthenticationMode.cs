/*
 * Ways a user can be authenticated; Unknown is the zero default.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	public enum AuthenticationMode
	{
	    Unknown,
		WindowsAuthentication,  
		WindowsAuthenticationImpersonate,   
		NextivaAuthentication,
		CustomAuthentication,
	}
}
