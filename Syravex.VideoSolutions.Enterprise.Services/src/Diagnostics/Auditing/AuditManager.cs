/*
 * Writes audit records and reads or changes the audit settings (retention time and the on/off
 * flag) through the data-access Audit object, which is built anew with the current authentication
 * token on every call. The one-argument Audit takes the user name from the thread's current
 * principal and passes it to the two-argument Audit. That overload takes application and host
 * names from the same identity, falling back to the values from EnvironmentInfo. The token-based
 * Audit skips the principal and reads user, host and application from the passed token. Each Audit
 * overload rejects a null message and then catches and publishes any other failure, while the
 * property setters catch nothing.
 */
using System;
using System.Threading;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.VideoSolutions.Security.Authentication;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

namespace Syravex.VideoSolutions.Diagnostics.Auditing
{
    /// <summary>
    /// AuditManager serves all auditing requirements
    /// Errors here should not cascade out of the application.
    /// </summary>
    public sealed class AuditManager
    {
        /// <summary>
        /// Shared logger, used only for the warnings of the AuditingEnabled setter.
        /// </summary>
        private static IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(AuditManager));

        /// <summary>
        /// Every member is static, so no instance is created from outside.
        /// </summary>
        private AuditManager()
        {
        }

        /// <summary>
        /// The getter reads the stored value from the database on every access; nothing is cached
        /// here.
        /// </summary>
        public static int AuditingRetentionTime
        {
            get
            {
                Syravex.Video.Data.DataAccess.Audit audit = new Syravex.Video.Data.DataAccess.Audit(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
                return audit.GetRetentionTime();
            }
            set
            {
                // Negative values are rejected before anything is written; zero passes the check.
                if (value < 0)
                {
                    throw new ArgumentException("Retention time cannot be negative.", "value");
                }

                Syravex.Video.Data.DataAccess.Audit audit = new Syravex.Video.Data.DataAccess.Audit(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
                audit.UpdateRetentionTime(value);
                // The change is audited only after the update succeeds, and Audit publishes its
                // own failures, so a failed audit write does not undo the stored value.
                Audit(AssemblyStrings.Audit.RetentionTimeModified.Format(value.ToString()));
            }
        }

        /// <summary>
        /// The getter reads the flag from the database on every access.
        /// </summary>
        public static bool AuditingEnabled
        {
            get
            {
                Syravex.Video.Data.DataAccess.Audit audit = new Syravex.Video.Data.DataAccess.Audit(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
                return audit.IsAuditEnabled();
            }
            set
            {
                // Only a user with administrative permissions may change the flag. If the identity
                // or its ACL manager cannot be resolved, isAdmin stays false and the request is
                // refused with a warning.
                bool isAdmin = false;
                // An identity of any other type than the application's Identity counts as not an
                // administrator.
                Identity id = Thread.CurrentPrincipal.Identity as Identity;
                if (id != null)
                {
                    IACLManager manager = Syravex.Video.Data.DataAccess.ACLManagerFactory.GetManager(id.Token);
                    if (manager != null)
                    {
                        isAdmin = manager.HasAdministrativePermissions(id.UserId);
                    }
                }
                if (isAdmin)
                {
                    Syravex.Video.Data.DataAccess.Audit audit = new Syravex.Video.Data.DataAccess.Audit(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());

                    // Setting the flag to its current value changes nothing and only logs a
                    // warning, so repeated sets write no audit rows.
                    if (audit.IsAuditEnabled() != value)
                    {
                        //Do not enter auditing disabled into the database because
                        //we then will not be able to count how many times it was
                        //switched off or if it were switched off at all.
                        if (!value)
                        {
                            Audit(AssemblyStrings.Audit.AuditDisabled);
                        }

                        audit.UpdateAuditEnabled(value);
                        // Turning auditing on is recorded after the stored flag changes, the
                        // reverse of turning it off, so each of the two records is written while
                        // the stored flag is true.
                        if (value)
                        {
                            Audit(AssemblyStrings.Audit.AuditEnabled);
                        }
                    }
                    else
                    {
                        m_logger.SystemLogger.Warn("The Audit is already set to " + value + ".");
                    }  
                }
                else
                {
                    m_logger.SystemLogger.Warn("Cannot turn on/off auditing. Only administrators can perform this action.");
                }
            }
        }

        /// <summary>
        /// The user is the Name of the current Identity when that name is non-empty; otherwise an
        /// empty string is recorded as the user.
        /// </summary>
        public static void Audit(String message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            // Any failure here, such as a null Thread.CurrentPrincipal, is caught and published
            // together with the message text instead of being thrown.
            try
            {
                string user = string.Empty;
                Identity id = Thread.CurrentPrincipal.Identity as Identity;
                if (id != null && !string.IsNullOrEmpty(id.Name))
                {
                    user = id.Name;
                }
                Audit(user, message);
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex, "Cannot audit. Message to audit was: " + (null == message ? "null" : message));
            }
        }

        /// <summary>
        /// ApplicationName replaces the process name only when it is non-empty, but
        /// FriendlyHostName replaces the host name whenever it is not null. An empty host name from
        /// the identity is therefore recorded as it is.
        /// </summary>
        public static void Audit(String _username, String auditMessage)
        {
            if (auditMessage == null)
            {
                throw new ArgumentNullException("message");
            }
            try
            {
                string applicationName = EnvironmentInfo.CurrentProcessName;
                string friendlyHostName = EnvironmentInfo.CurrentHostName;
                Identity id = Thread.CurrentPrincipal.Identity as Identity;
                if (id != null)
                {
                    if (!string.IsNullOrEmpty(id.ApplicationName))
                    {
                        applicationName = id.ApplicationName;
                    }  
                    if (id.FriendlyHostName != null)
                    {
                        friendlyHostName = id.FriendlyHostName;
                    }
                }
                Syravex.Video.Data.DataAccess.Audit audit = new Syravex.Video.Data.DataAccess.Audit(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
                audit.AddAudit(_username, friendlyHostName, applicationName, auditMessage);
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex, "Cannot audit. Message to audit was: " + (null == auditMessage ? "null" : auditMessage));
            }
        }

        /// <summary>
        /// An auditing function for scenarios where user name extraction from CurrentPrincipal
        /// is not possible, such as scanning with Discovery.
        /// </summary>
        /// <param name="auditMessage">
        ///   Message to audit.
        /// </param>
        /// <param name="securityToken">The token we can extract the user and host from.</param>
        /// <exception cref="System.ArgumentNullException">If incorrect arguments were passed.</exception>
        public static void Audit(String auditMessage, ISecurityToken securityToken)
        {
            if (auditMessage == null)
            {
                throw new ArgumentNullException("message");
            }
            // A null token, or a token of any ISecurityToken type other than the internal Token,
            // is rejected with ArgumentNullException before anything is written.
            Syravex.Video.Internal.Token token = securityToken as Syravex.Video.Internal.Token;
            if (token == null)
            {
                throw new ArgumentNullException("incorrect token");
            }
            try
            {
                string username = token.Username;
                string hostName = token.HostName;
                string applicationName = token.ApplicationName;

                // The record is written under the token from Helpers.Security. The passed token
                // only supplies the user, host and application values.
                Syravex.Video.Data.DataAccess.Audit audit = new Syravex.Video.Data.DataAccess.Audit(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
                audit.AddAudit(username, hostName, applicationName, auditMessage);
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex, "Cannot audit. Message to audit was: " + auditMessage);
            }
        }
    }
}
