/*
 * Maximum lengths for the user account text fields, as plain constants; nothing in this class
 * checks them.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.UserManagement
{
	public class StringSizes
	{
        public const int UserNameMaxSize = 255;
        public const int UserPasswordMaxSize = 60;
		public const int UserFirstNameMaxSize = 50;
		public const int UserLastNameMaxSize = 50;
		public const int UserEmailMaxSize = 80;
		public const int UserNotesMaxSize = 2000;
	}
}
