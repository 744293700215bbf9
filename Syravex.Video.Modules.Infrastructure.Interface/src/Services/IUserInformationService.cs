using System;
using System.Security;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
	/// <summary>
	/// This service purpose is to hold the currently logged in user information.
	/// Use it to hold all the information cross modules.
	/// Username, Password, Domain All the the logged in user to the GUI.
	/// </summary>
	public interface IUserInformationService
    {
        /// <summary>
        /// Holds the user, the site and the password together as one login, and the properties
        /// below read them back.
        /// </summary>
        void AddUserInformation(IReviewUser user, IReviewSite site, SecureString password);

		String UserName { get; }
        IReviewUser User { get; }
		IReviewSite Site { get; }
		/// <summary>
		/// The password is kept as a SecureString, so it is not held in plain string form here.
		/// </summary>
		SecureString Password { get; }
    }
}
