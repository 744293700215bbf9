/*
 * Turns a MultiSiteError code into a localized warning and shows it over the given control without
 * taking focus. SUCCESS shows nothing. Four codes insert the site's multi-site server address and
 * port into their text, the other listed codes use fixed texts, and any code not listed falls back
 * to the unknown-error text.
 */
#pragma warning disable 1591


using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public sealed class MultiSiteErrorMsg
    {
        /// <summary>
        /// site is read only for CONNECTIONFAILED, INCOMPATIBLEVERSIONS, NOTMSSMEMBER and
        /// WRONGPASSKEY, so it may be null for every other code. parent is passed to
        /// NonFocusMsgBox.Show as the owner of the message box.
        /// </summary>
        public static void ShowErrorMessage( System.Windows.Forms.Control parent, MultiSiteError error, SiteEntity site )
        {
            string msg = string.Empty;
            switch (error)
            {
                // Returning here skips the message box, so a caller can pass any result in without
                // checking it first.
                case MultiSiteError.SUCCESS:
                    return;
                case MultiSiteError.CANNOTUPDATEDATABASE:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssCannotUpdateDatabase;
                    break;
                case MultiSiteError.CONNECTIONFAILED:
                    // The server address and the port are passed to the text's Format in that
                    // order.
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssConnectionFailed.Format( site.MultiSiteMembership.ServerAddress, site.MultiSiteMembership.ServerPort );
                    break;
                case MultiSiteError.INCOMPATIBLEVERSIONS:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssIncompatibleVersions.Format( site.MultiSiteMembership.ServerAddress, site.MultiSiteMembership.ServerPort );
                    break;
                case MultiSiteError.INVALIDPARAMETERS:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssInvalidParameters;
                    break;
                case MultiSiteError.NOTFOUND:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssNotFound;
                    break;
                case MultiSiteError.NOTMSSMEMBER:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssNotMssMember.Format( site.MultiSiteMembership.ServerAddress, site.MultiSiteMembership.ServerPort );
                    break;
                case MultiSiteError.OPERATIONREFUSED:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssRefusedOperation;
                    break;
                case MultiSiteError.WRONGPASSKEY:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssWrongPasskey.Format( site.MultiSiteMembership.ServerAddress, site.MultiSiteMembership.ServerPort );
                    break;
                // RELOADED reports that the current site has been removed, not a connection
                // problem.
                case MultiSiteError.RELOADED:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.CurrentSiteHasBeenRemoved;
                    break;
                case MultiSiteError.INVALIDSITEID:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssInvalidSiteId;
                    break;
                case MultiSiteError.MONITORIDCLASH:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssMonitorIdClash;
                    break;
                case MultiSiteError.SITEIDINUSE:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssSiteIdAlreadyInUse;
                    break;
                case MultiSiteError.SITEVERSIONTOOHIGH:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.SiteVersionAboveMSSVersion;
                    break;
                // A new or unlisted code ends up here, so the user never sees an empty message.
                default:
                    msg = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MssUnknownError;
                    break;
            }

            // Every path except SUCCESS reaches this one call, which uses a Warning icon.
            NonFocusMsgBox.Show( parent, msg, System.Windows.Forms.MessageBoxIcon.Warning );
        }
    }
}
#pragma warning restore 1591
