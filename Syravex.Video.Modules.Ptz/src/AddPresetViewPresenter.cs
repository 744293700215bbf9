/*
 * Holds the add-preset dialog's state for its view. The view's handlers write the name, number and
 * set-position flag, and they are read back from the presenter, while IsUpdate pushes the mode
 * into the view. Help requests are published globally on the event broker.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// AddPresetViewPresenter
    /// </summary>
    public class AddPresetViewPresenter : Presenter<IAddPresetView>
    {
        private string m_PresetName;
        private int m_PresetNumber;
        private bool m_IsUpdate;
        /// <summary>
        /// Starts true to match the view's check box, which is checked by default.
        /// </summary>
        private bool m_IsSetPosition=true;

        /// <summary>
        /// OnViewReady
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// HelpRequested
        /// </summary>
        internal void HelpRequested()
        {
            // Publishes globally from this presenter's WorkItem, with the string Ch2AddingPreset
            // as the event argument.
            this.WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch2AddingPreset"), this.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// PresetName
        /// </summary>
        public string PresetName
        {
            get
            {
                return m_PresetName;
            }
            set
            {
                m_PresetName = value;
            }
        }

        /// <summary>
        /// PresetNumber
        /// </summary>
        public int PresetNumber
        {
            get
            {
                return m_PresetNumber;
            }
            set
            {
                m_PresetNumber = value;
            }
        }

        /// <summary>
        /// IsUpdate
        /// </summary>
        public bool IsUpdate
        {
            get
            {
                return m_IsUpdate;
            }
            set
            {
                m_IsUpdate = value;
                // The view is called at once, so IsUpdate should only be set after the presenter
                // has been attached to its view.
                View.IsUpdateChanged(value);
            }
        }

        /// <summary>
        /// IsSetPosition
        /// </summary>
        public bool IsSetPosition
        {
            get
            {
                return m_IsSetPosition;
            }
            set
            {
                m_IsSetPosition = value;
            }
        }
    }
}
