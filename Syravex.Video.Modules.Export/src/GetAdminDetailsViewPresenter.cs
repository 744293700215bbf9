/*
 * Applies export-related registry changes while running as a user given by domain, user name and
 * password. It can also raise a modal prompt asking that user to restart their Windows session.
 * ModifyRegKeys and ShowLogoffNotification are separate calls, so the caller decides whether the
 * prompt follows the registry update. OnCloseView only closes the bound view.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Management;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Microsoft.Practices.CompositeUI.Collections;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Microsoft.Practices.ObjectBuilder;


namespace Syravex.Video.Modules.Export
{
    public class GetAdminDetailsViewPresenter : Presenter<IGetAdminDetailsView>
    {
        #region Overrides

        public override void OnViewReady()
        {

            base.OnViewReady();

        }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the view.
        /// </summary>
        public void OnCloseView()
        {

            CloseView();

        }

        /// <summary>
        /// Impersonates the user using the domain, username, password
        /// and makes the registry settings required to export the data.
        /// </summary>
        /// <param name="domain">The domain.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        internal void ModifyRegKeys(string domain, string username, string password)
        {
            // The object returned by ImpersonateUser is disposed at the end of the using block
            // even if the registry update throws, so only the update runs inside that scope.
            using (SecurityHelper.ImpersonateUser(domain, username, password))
            {

                ExportHelper.UpdateRegistryKeysForNonAdminBurn();

            }
        }

        internal void ShowLogoffNotification()
        {
            // AddNew builds the view through the WorkItem, which also fills its [CreateNew]
            // Presenter property before the view is shown.
            LogOffNotificationView view = WorkItem.SmartParts.AddNew<LogOffNotificationView>("LogOffNotificationView");

            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Logoff from Review");
            info.Icon = Infrastructure.Interface.UI.SkinManager.Instance.GetIcon("ApplicationIcon.ico");

            info.Modal = true;
            info.MaximizeBox = false;
            info.MinimizeBox = false;

            info.FormBorderStyle = FormBorderStyle.FixedSingle;
            info.FormStartPosition = FormStartPosition.CenterParent;
            info.DockStyle = DockStyle.Fill;
            info.TopMost = true;

            // The named workspace shows the view in a modal, top-most, fixed-size window using the
            // settings above; the view's buttons carry dialog results that close it.
            WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, info);

        }

        #endregion

    }
}
