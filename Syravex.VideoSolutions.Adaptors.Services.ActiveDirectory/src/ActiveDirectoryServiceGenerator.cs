/*
 * Registers a service representative profile with the agent on Start and unregisters it on Stop.
 * Initialize must run first, since it fetches the profile manager that Start relies on. Start
 * loads the template profile from an XML file, then uses a stored profile with the same id instead
 * when its version matches.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.ActiveDirectory {
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using Syravex.VideoSolutions.Services.Common;
	using Syravex.VideoSolutions;
	using Syravex.VideoSolutions.Diagnostics.Logging;

	using System.IO;

	[Guid("39920580-8943-4a26-9E81-2F1F05FE0062")]
	public class ActiveDirectoryServiceGenerator : ServiceGenerator {
		#region Public Members (4)

		/// <summary>
		/// Throws ServiceException when the AppDomain holds no profile.manager entry of type
		/// IProfileManager.
		/// </summary>
		public override void Initialize(Hashtable parameters) {
			base.Initialize(parameters);

			m_profileManager = AppDomain.CurrentDomain.GetData("profile.manager") as IProfileManager;
			if (m_profileManager == null) {
				throw new ServiceException(Syravex.VideoSolutions.AssemblyStrings.Error.ServiceNotFound.Format("profile.manager"));
			}
		}

		public override string CreateService(string serviceName, string parentID) {
			throw new NotSupportedException();
		}

		public override bool Start(IAgentService agent) {
			string strError = String.Empty;
			Profile profileFromTempate = null, profileFromRepository = null;

			DirectoryInfo dir = null;
			String profileFile = null;

			m_agentService = agent;

			// An AppDomain entry can override the file; otherwise the default file name is joined
			// to the adaptor profiles directory.
			profileFile = AppDomain.CurrentDomain.GetData("ActiveDirectoryServiceRepresentativeProfileFilename") as String;
			if (profileFile == null) {
				dir = Syravex.VideoSolutions.General.EnvironmentInfo.GetAdaptorProfilesDirectory();
				profileFile = dir.FullName + Path.DirectorySeparatorChar;
				profileFile += ActiveDirectoryServiceRepresentative.ProfileFilename;
			}

			profileFromTempate = new Profile();

			try {
				profileFromTempate.FromXml(profileFile);
			}
			catch {
				// Any failure to read or parse the file ends Start with false, and nothing is
				// registered.
				strError = "Unable to create a service representative profile from the file {0}.";
				strError = String.Format(strError, profileFile);
				s_logger.SystemLogger.Error(strError);
				return false;
			}

			profileFromRepository = m_profileManager.GetProfile(profileFromTempate.UniqueId);
			// With no stored copy, the template is used and stamped with this generator's own
			// profile id as creator.
			if (profileFromRepository == null) {
				m_serviceRepresentativeProfile = profileFromTempate;

				m_serviceRepresentativeProfile.Creator = base.Profile.UniqueId;
			}
			else {
				// Merging yields the repository profile only when versions match; otherwise it
				// gives null, and nothing is registered.
				m_serviceRepresentativeProfile = MergeProfiles(profileFromTempate, profileFromRepository);
				if (m_serviceRepresentativeProfile == null) {
					s_logger.SystemLogger.Error(String.Format("The stored service representative profile version differs from the file {0}.", profileFile));
					return false;
				}
			}

			// The field stays set even if registration returns false, so Stop will still
			// unregister it.
			return m_agentService.RegisterService(m_serviceRepresentativeProfile);
		}

		/// <summary>
		/// Clearing the field makes a second Stop a no-op; the result is always true.
		/// </summary>
		public override bool Stop() {
			if (m_serviceRepresentativeProfile != null) {
				m_agentService.UnregisterService(m_serviceRepresentativeProfile, true, false);
				m_serviceRepresentativeProfile = null;
			}
			return true;
		}

		#endregion Public Members 

		#region Private Members (5)
		#region Private Fields (4) 

		private static IExtendedLog s_logger = GlobalLogManager.GetClassLogger();

		private IProfileManager m_profileManager = null;

		private IAgentService m_agentService;

		private Profile m_serviceRepresentativeProfile;

		#endregion Private Fields 

		#region Private Methods (1) 

		/// <summary>
		/// Template contents are never copied: versions 2 and 2 return the stored profile as it is,
		/// while 2 and 3 return null.
		/// </summary>
		private Profile MergeProfiles(Profile profileFromTemplate, Profile profileFromNextivaRepository) {
			Profile result = null;

			if (profileFromTemplate.Version == profileFromNextivaRepository.Version) {
				result = profileFromNextivaRepository;
			}

			return result;
		}

		#endregion Private Methods 
		#endregion Private Members

	}
}
