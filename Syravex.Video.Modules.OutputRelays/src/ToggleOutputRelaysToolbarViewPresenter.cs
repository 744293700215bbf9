/*
 * Gives the toolbar view its relay list and passes relay state changes on to the output relay
 * service. The list held in OutputRelays is pushed to the view when the view reports ready, so it
 * has to be assigned before that; otherwise the view gets the initial empty list. SetOutputRelay
 * hands the relay, which already carries its requested State, to the service from the work item
 * and returns that service's result unchanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.OutputRelays
{
    public class ToggleOutputRelaysToolbarViewPresenter : Presenter<IToggleOutputRelaysToolbarView>
    {
        private IReviewCamera m_camera;
        private List<IReviewOutputRelay> m_outputRelays = new List<IReviewOutputRelay>();

        #region Public Methods

        public override void OnViewReady()
        {
            base.OnViewReady();
            UpdateView();
        }

        public void OnCloseView()
        {
            CloseView();
        }

        public bool SetOutputRelay(IReviewOutputRelay outputRelay)
        {
            // A false result makes the view put back the relay's previous State.
            return OutputRelayService.SetOutputRelayState(outputRelay);            
        }

        internal void HelpRequested()
        {
        }

        #endregion

        #region Private Methods

        private void UpdateView()
        {
            // The view gets this same list instance, not a copy, and rebuilds its rows from it.
            View.OutputRelays = m_outputRelays;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Looked up in the work item's services on every access instead of being cached.
        /// </summary>
        private IOutputRelayService OutputRelayService
        {
            get
            {
                return WorkItem.Services.Get<IOutputRelayService>();
            }
        }
        #endregion
        #region Internal Members

        internal List<IReviewOutputRelay> OutputRelays
        {
            get
            {
                return m_outputRelays;
            }
            set
            {
                m_outputRelays = value;
            }
        }

        #endregion
        #region Private Members


        #endregion
    }
}
