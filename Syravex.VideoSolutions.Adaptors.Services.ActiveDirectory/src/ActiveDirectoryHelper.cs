/*
 * Brings a stored Windows user into line with a directory credential: UpdateUser writes each
 * differing login, active state or SID through UsersDM and collects change notes, which the two
 * Log methods print under an indentation prefix. RefreshACL reloads access control after such
 * changes, and ProcessException maps ADBridgeException failures to DirectoryServerException.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.ActiveDirectory {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Syravex.VideoSolutions.Security;
	using Syravex.VideoSolutions.Security.ACL;
	using Syravex.Video.Data.DataAccess;
	using Syravex.VideoSolutions.Services;
	using Syravex.VideoSolutions.Services.Common;
	using Syravex.VideoSolutions.Diagnostics.Logging;
	using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
	using Syravex.VideoSolutions.ADBridge.Service.Common;
	using Syravex.Logging;
	static class ActiveDirectoryHelper {
		/// <summary>
		/// Reads the site identity token from configuration; every data manager and ACL manager in
		/// this class is created with it.
		/// </summary>
		static internal ISecurityToken GetToken() {
			return ConfigurationSettings.GetConfigurationSettings().SiteInfo.Identity.Token;
		}

		/// <summary>
		/// Returns true when any write was made. Both arguments must be non-null, or
		/// InvalidParameterException is thrown before anything is written.
		/// </summary>
		static internal bool UpdateUser(WindowsUserDTO _userDTO, ICredential _credential, out List<string> _logStrings, bool _isDebugEbabled) {
			if (_userDTO == null) {
				throw new InvalidParameterException("_userDTO");
			}
			if (_credential == null) {
				throw new InvalidParameterException("_credential");
			}

			_logStrings = new List<string>();

			UsersDM usersDM = new UsersDM(GetToken());

			bool isModified = false;
			// The name must split into exactly two parts: CORP\jdoe gives CORP and jdoe and
			// rebuilds login CORP\jdoe, while jdoe or CORP\a\b throw.
			string[] tokens = _credential.Username.Split(ActiveDirectoryConstants.ADSeparator.ToCharArray());
			if (tokens.Length != 2) {
				throw new InvalidParameterException("_credential does not have a valid name, current value:" + _credential.Username);
			}
			string login = tokens[0] + ActiveDirectoryConstants.ADSeparator + tokens[1];
			// The comparison ignores case, so CORP\JDoe against corp\jdoe causes no write.
			if (_userDTO.Login.ToUpper() != login.ToUpper()) {
				if (_isDebugEbabled) {
					_logStrings.Add(string.Format("Changing login from {0} to {1}.", _userDTO.Login, login));
				}
				usersDM.ModifyUserLogin((int)_userDTO.UniqueID, login);
				isModified = true;
			}

			// Activation notes are added whatever _isDebugEbabled says, whereas login and SID
			// notes need it, so with debugging off a login-only change returns true with an empty
			// list.
			if (_credential.IsActive != _userDTO.IsActive) {
				if (_credential.IsActive) {
					_logStrings.Add("Activating user.");
					usersDM.ActivateUser((int)_userDTO.UniqueID);
				}
				else {
					_logStrings.Add("Deactivating user.");
					usersDM.DeactivateUser((int)_userDTO.UniqueID);
				}
				isModified = true;
			}

			if (_userDTO.SID.ToUpper() != _credential.SID.ToUpper()) {
				if (_isDebugEbabled) {
					_logStrings.Add(string.Format("Changing SID from {0} to {1}.", _userDTO.SID, _credential.SID));
				}
				usersDM.ModifyWindowsUserSID((int)_userDTO.UniqueID, _credential.SID);
				isModified = true;
			}

			return isModified;
		}

		static internal void RefreshACL() {
			IACLManager aclManager = ACLManagerFactory.GetManager(GetToken());
			aclManager.ForceRefreshAndNotifyMembers(null);
		}

		/// <summary>
		/// Looks for an ADBridgeException on the exception itself, then one level down. Any other
		/// exception, or throwIfUnavailable set to false, returns without throwing.
		/// </summary>
		static internal void ProcessException(Exception ex, bool throwIfUnavailable, IExtendedLog _logger) {
			ADBridgeException adbEx = ex as ADBridgeException;
			if (adbEx == null) {
				adbEx = ex.InnerException as ADBridgeException;
			}
			if (adbEx != null) {
				// Only codes 52 and 81 are logged here, with the ADLostComm message.
				if (adbEx.Error == 52 || adbEx.Error == 81) {
					_logger.Error(AssemblyStrings.Error.ADLostComm.Format(adbEx.Error));
				}
				if (throwIfUnavailable) {
					ExceptionManager.PublishNow(adbEx, string.Format("{0}. Error Code is :{1}", adbEx.Message, adbEx.Error));
					throw new DirectoryServerException(adbEx.Error);
				}
			}
		}

		/// <summary>
		/// The summary line ends with a colon only when debug is on, because the notes follow only
		/// then, each indented one tab beyond _tabs.
		/// </summary>
		static internal void LogUserSynchChanges(string _userName, System.Collections.Generic.ICollection<string> _logStrings, string _tabs, IExtendedLog _logger) {
			if (_logger.SystemLogger.IsInfoEnabled) {
				if (_logStrings.Count > 0) {
					_logger.SystemLogger.Info(String.Format("{0}User information for: {1} has been modified{2}", _tabs, _userName, _logger.SystemLogger.IsDebugEnabled ? ":" : ""));
					if (_logger.SystemLogger.IsDebugEnabled) {
						foreach (string log in _logStrings) {
							_logger.SystemLogger.Debug(String.Format("{0}\t{1}", _tabs, log));
						}
					}
				}
				else {
					_logger.SystemLogger.Debug(String.Format("{0}User information for: {1} was not modified", _tabs, _userName));
				}
			}
		}
		
		/// <summary>
		/// Follows the same logging pattern as LogUserSynchChanges, applied to group-membership
		/// notes.
		/// </summary>
		static internal void LogUserGroupMembershipSynchronization(string _userName, ICollection<string> _logStrings, String _tabs, IExtendedLog _logger) {
			if (_logger.SystemLogger.IsInfoEnabled) {
				if (_logStrings.Count > 0) {
					_logger.SystemLogger.Info(String.Format("{0}User-group associations for user:{1} have been modified{2}", _tabs, _userName, _logger.SystemLogger.IsDebugEnabled ? ":" : ""));
					if (_logger.SystemLogger.IsDebugEnabled) {
						foreach (string log in _logStrings) {
							_logger.SystemLogger.Debug(String.Format("{0}\t{1}", _tabs, log));
						}
					}
				}
				else {
					_logger.SystemLogger.Debug(String.Format("{0}User-group associations were not modified for user {1}", _tabs, _userName));
				}
			}
		}
	}
}
