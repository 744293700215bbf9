/*
 * When a password change happens relative to login, in two states.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	public enum ChangePasswordState
	{
		ChangePassAfterLogin,
		ChangePassWhileLogin
	}
}
