/*
 * Presenter for the pattern-deletion dialog: it loads all of a camera's patterns on a worker
 * thread, caches them, and gives the view one PatternListViewItem per pattern. A delete is sent
 * out as the PatternDeleteCommand, and the cached list changes only when the PatternDeleted event
 * arrives for a pattern of this camera, which then refreshes the view. Camera must be set before
 * the view becomes ready.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Ptz
{
    public class EditPatternViewPresenter : Presenter<IEditPatternView>
    {
        #region private fields

        private IReviewCamera m_Camera;
        /// <summary>
        /// Cache of the loaded patterns; set on the load thread and shrunk by OnPatternDeleted, and
        /// UpdateView always rebuilds the view's list from it.
        /// </summary>
        private IList<IReviewPattern> m_Patterns;    

        #endregion

        #region protected

        public override void OnViewReady()
        {
            base.OnViewReady();
            LoadPatternsAsync();
        }

        #endregion

        #region private methods

        private void LoadPatternsAsync()
        {
            GenericEventHandler method = new GenericEventHandler(this.LoadPatterns);

            // The delegate is passed as its own async state so OnLoadPatternsCompleted can call
            // EndInvoke and observe any exception thrown during the load.
            method.BeginInvoke(this.OnLoadPatternsCompleted, method);
        }

        private void LoadPatterns()
        {
            m_Patterns = PatternService.GetAllPatterns(m_Camera);
            UpdateView();
        }

        private void UpdateView()
        {
            List<PatternListViewItem> patterns = new List<PatternListViewItem>();

            foreach (IReviewPattern reviewPattern in m_Patterns)
            {
                PatternListViewItem item = new PatternListViewItem(reviewPattern);
                patterns.Add(item);
            }

            // May run on the worker thread; the view's Patterns setter marshals the refill onto
            // the UI thread.
            View.Patterns = patterns;
       }

        private void OnLoadPatternsCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler handler = res.AsyncState as GenericEventHandler;
                // EndInvoke rethrows an exception from LoadPatterns or UpdateView, which is logged
                // and then reported to the user.
                handler.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while loading pattern"),
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
       
        public void OnCloseView()
        {
            CloseView();
        }

        #endregion

        #region private members

        private IPtzPatternsService PatternService
        {
            get { return WorkItem.Services.Get<IPtzPatternsService>(); }
        }

        #endregion

        #region public Members
        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        internal void RemovePattern(PatternListViewItem item)
        {
            IReviewPattern pattern = item.Pattern;

            // Does not touch the cache; removal happens only when the PatternDeleted event comes
            // back from whoever handles this command.
            WorkItem.Commands["PatternDeleteCommand"].Execute(new EventArgs<IReviewPattern>(pattern));
        }

        [EventSubscription("PatternDeleted", ThreadOption.UserInterface)]
        public void OnPatternDeleted(object sender, EventArgs<IReviewPattern> data)
        {
            IReviewPattern pattern = data.Data;

            // Reference comparison: events for patterns of other cameras are ignored, and a
            // pattern that is not in the cache is only logged.
            if (pattern.Camera == m_Camera)
            {
                if (m_Patterns.Contains(pattern))
                {
                    m_Patterns.Remove(pattern);
                    UpdateView();
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "pattern does not exist");
            }
        }

        #endregion

        #region Help

        internal void HelpRequested()
        {
             WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>(@"Ch2DeletingCameraPattern"), WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        #endregion
    }
}
