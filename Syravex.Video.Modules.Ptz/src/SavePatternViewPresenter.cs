/*
 * Presenter for the save-pattern view that keeps a pattern name, closes its view on request and
 * raises a global help event. Its PatternName is a field separate from the view's PatternName, and
 * nothing in this class copies one to the other.
 */
using System;

using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Ptz.BusinessEntities;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

namespace Syravex.Video.Modules.Ptz
{
    public class SavePatternViewPresenter : Presenter<ISavePatternView>
    {
        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #region ISavePatternViewPresenter Members

        /// <summary>
        /// Delegates to the base presenter's CloseView.
        /// </summary>
        public void OnCloseView()
        {
            CloseView();
        }

        #endregion

        #region ========================== Public Carrier Properties ==========================

        /// <summary>
        /// Backing field for the carrier property below; it stays null until something assigns it.
        /// </summary>
        private string m_PatternName;

        public string PatternName
        {
            get { return m_PatternName; }
            set { m_PatternName = value; }
        }

        #endregion

        internal void HelpRequested()
        {
            // The topic name is looked up exactly as written, trailing space included. The help
            // key goes to every subscriber in the global scope.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new Infrastructure.Interface.EventArgs<string>("Ch2AddingCameraPattern"), WorkItem, PublicationScope.Global);
        }
    }
}
