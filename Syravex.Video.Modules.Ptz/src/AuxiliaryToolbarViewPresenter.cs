/*
 * Presenter for the PTZ auxiliary toolbar: once the view is ready it asks the auxiliary service,
 * off the UI thread, how many auxiliaries the camera supports and passes that count to the view.
 * The view's set and clear requests go to the same service for the same camera, and any failure is
 * reported in a message box. Camera must be assigned before OnViewReady runs, because the
 * background load reads it. The service is looked up from the WorkItem on each use rather than
 * held in a field.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.UI;

namespace Syravex.Video.Modules.Ptz
{
    public class AuxiliaryToolbarViewPresenter : Presenter<IAuxiliaryToolbarView>
    {
        #region private fields

        /// <summary>
        /// Camera whose auxiliaries are loaded, set and cleared; assigned from outside through the
        /// Camera property.
        /// </summary>
        private IReviewCamera m_Camera;
        /// <summary>
        /// Auxiliary count returned by the service, written on the background load thread and
        /// copied to the view by UpdateView.
        /// </summary>
        private int m_MaxAuxiliaryNum;

        #endregion

        #region public methods

        public override void OnViewReady()
        {
            base.OnViewReady();
            // Starts the load on a delegate's BeginInvoke, which runs on a thread-pool thread, so
            // OnViewReady returns without waiting for the camera.
            LoadSupportedAuxiliariesAsync();
        }

        public void OnCloseView()
        {
            CloseView();
        }

        public void SetAuxiliaryNum(int auxNum)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - SetAuxiliaryNum");
            try
            {
                // A ReviewException is reported with the localized text of its inner SDK result
                // code; any other exception is logged in full and shown only as a generic message.
                this.AuxService.SetCameraAuxiliary(m_Camera, auxNum);
            }
            catch (ReviewException ex)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(ex.InnerExceptionSDK.HResult, ex.InnerExceptionSDK.Message);
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to set auxiliary") + ": " + message,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to set auxiliary") + ".",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public void ClearAuxiliaryNum(int auxNum)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - ClearAuxiliaryNum");
            try
            {
                this.AuxService.ClearCameraAuxiliary(m_Camera, auxNum);
            }
            catch (ReviewException ex)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(ex.InnerExceptionSDK.HResult, ex.InnerExceptionSDK.Message);
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to clear auxiliary") + ": " + message,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to clear auxiliary") + ".",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region public properties

        public IReviewCamera Camera
        {
            get { return this.m_Camera; }
            set { m_Camera = value; }
        }
        #endregion

        #region private methods

        private void LoadSupportedAuxiliariesAsync()
        {
            GenericEventHandler method = new GenericEventHandler(this.LoadSupportedAuxiliaries);

            // The delegate itself is passed as the async state so the completion callback can call
            // EndInvoke on the same instance.
            method.BeginInvoke(this.OnLoadSupportedAuxiliariesCompleted, method);
        }

        /// <summary>
        /// Runs on the worker thread; an exception thrown here does not surface until EndInvoke in
        /// OnLoadSupportedAuxiliariesCompleted.
        /// </summary>
        private void LoadSupportedAuxiliaries()
        {
            m_MaxAuxiliaryNum = this.AuxService.GetSupportedAuxNumber(m_Camera);
            UpdateView();
        }

        private void UpdateView()
        {
            View.MaxAuxiliaries = m_MaxAuxiliaryNum;
        }

        private void OnLoadSupportedAuxiliariesCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler handler = res.AsyncState as GenericEventHandler;
                // EndInvoke rethrows any exception raised by LoadSupportedAuxiliaries, so this
                // catch reports load failures such as a failing service call.
                handler.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while loading supported auxiliries"),
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion

        #region private members

        private IPtzAuxService AuxService
        {
            // Resolved from the WorkItem's service collection on every access, so each call uses
            // whatever service is registered at that moment.
            get { return WorkItem.Services.Get<IPtzAuxService>(); }
        }

        #endregion

        #region Help

        internal void HelpRequested()
        {
             // Publishes the help topic key for this toolbar with global scope, so subscribers
             // outside this WorkItem also receive it.
             WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>(@"Ch2UsingPTZAuxiliaryToolbar"), WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        #endregion
    }
}
