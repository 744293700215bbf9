namespace Syravex.VideoSolutions.Adaptors.Services.ActiveDirectory {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Syravex.Video.Data.DataAccess;
	using Syravex.VideoSolutions.ADBridge.Service.Common;
	using Syravex.VideoSolutions.Diagnostics.Logging;

	/// <summary>
	/// The Active Directory service that <see cref="ActiveDirectoryServiceGenerator"/> registers
	/// with its agent (its profile is <see cref="ProfileFilename"/> in the adaptor profiles
	/// directory). At start it reads the directory's user accounts through the ADBridge service
	/// (the "ADBridgeEndpoint" parameter) and keeps the site's Windows users in step with them:
	/// login, active state and SID; the access rights are refreshed when a user changed.
	/// </summary>
	public class ActiveDirectoryServiceRepresentative : Service {
		#region Public Members (2)

		/// <summary>The parameter naming the ADBridge service's endpoint ("tcp://host:port/ADBridge").</summary>
		public const string ADBridgeEndpointParameter = "ADBridgeEndpoint";

		/// <summary>Reaches the ADBridge service and synchronizes the site's Windows users with the directory.</summary>
		public override void Initialize(Hashtable parameters) {
			m_bridge = (IADBridge)Activator.GetObject(typeof(IADBridge), (string)parameters[ADBridgeEndpointParameter]);
			SynchronizeUsers();
		}

		#endregion Public Members

		#region Internal Members (2)

		/// <summary>The file name of the service's profile template.</summary>
		internal static String ProfileFilename { get { return m_profileFilename; } }

		/// <summary>
		/// Reads the directory's accounts and updates each Windows user of the site from its
		/// account: the one of the same SID, else the one of the same login (an account made
		/// anew). A directory that cannot be reached leaves the users as they are.
		/// </summary>
		internal void SynchronizeUsers() {
			ICredential[] credentials;
			try {
				credentials = m_bridge.GetUsers();
			}
			catch (Exception ex) {
				s_logger.SystemLogger.Error("The directory's users could not be read.", ex);
				ActiveDirectoryHelper.ProcessException(ex, false, s_logger);
				return;
			}
			s_logger.SystemLogger.Info(String.Format("The directory holds {0} user(s): {1}", credentials.Length, String.Join(", ", credentials.Select(c => c.Username).ToArray())));

			bool isModified = false;
			List<WindowsUserDTO> users = new UsersDM(ActiveDirectoryHelper.GetToken()).GetWindowsUsers();
			foreach (WindowsUserDTO user in users) {
				ICredential credential = credentials.FirstOrDefault(c => String.Equals(c.SID, user.SID, StringComparison.OrdinalIgnoreCase))
					?? credentials.FirstOrDefault(c => String.Equals(c.Username, user.Login, StringComparison.OrdinalIgnoreCase));
				if (credential == null) {
					s_logger.SystemLogger.Debug(String.Format("\tUser {0} has no account in the directory.", user.Login));
					continue;
				}
				try {
					List<string> logStrings;
					isModified |= ActiveDirectoryHelper.UpdateUser(user, credential, out logStrings, s_logger.SystemLogger.IsDebugEnabled);
					ActiveDirectoryHelper.LogUserSynchChanges(user.Login, logStrings, "\t", s_logger);
				}
				catch (InvalidParameterException ex) {
					s_logger.SystemLogger.Error(String.Format("\tUser {0} was not synchronized: {1}", user.Login, ex.Message));
				}
			}

			if (isModified) {
				ActiveDirectoryHelper.RefreshACL();
			}
		}

		#endregion Internal Members

		#region Private Members (3)

		private const string m_profileFilename = "ActiveDirectoryServiceRepresentative.xml";

		private static IExtendedLog s_logger = GlobalLogManager.GetClassLogger();

		private IADBridge m_bridge;

		#endregion Private Members
	}
}
