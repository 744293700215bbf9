using System;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Client.WCF.Constants;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The start of every manager service's session: the channel joins the session the site's
	/// login opened. The other operations of a manager service cannot open a session.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface ISessionService
	{
		/// <summary>
		/// Joins this channel to the logged-in session <paramref name="_sessionID"/>.
		/// </summary>
		[OperationContract(IsInitiating = true)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		SessionResumeStatus ResumeSession(Guid _sessionID);
	}

	/// <summary>
	/// The site's login service: checks the user's credentials and opens the session.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface ILoginManagerService
	{
		/// <summary>
		/// Logs the user in; a refused user name or password faults with the SDK's
		/// authentication error.
		/// </summary>
		[OperationContract(IsInitiating = true)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.SessionDC Login(string _userName, string _password);

		/// <summary>
		/// Ends the session opened by <see cref="Login"/>.
		/// </summary>
		[OperationContract(IsInitiating = false, IsTerminating = true)]
		void Logout();
	}
}
