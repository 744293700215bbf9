/*
 * Sends the global "ShowTilesId" event topic from the keyboard: CanExecute accepts any parameter
 * that contains the period key's string form, and Execute fires the topic on the current WorkItem.
 */
using System;

using Syravex.Video.Modules.WorkSpace.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Syravex.Video.Modules.WorkSpace.BusinessEntities
{
    /// <summary>
    /// Command which toggles the visiblty of the tiles IDs.
    /// </summary>
    internal class ShowTilesIdUsbKeyboardCommand : IUsbKeyboardCommand
    {
        private WorkItem m_WorkItem;

        public WorkItem WorkItem
        {
            get
            {
                return m_WorkItem;
            }
            set
            {
                m_WorkItem = value;
            }
        }

        public ShowTilesIdUsbKeyboardCommand(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        #region IUsbKeyboardCommand Members
        public bool CanExecute(string parameter)
        {
            try
            {
                // A substring test rather than the exact match used for tile selection, so
                // surrounding text still passes.
                if (parameter.IndexOf(ReviewUsbKey.Keypad_Period.ToString()) >= 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Reached for a null parameter, since IndexOf is then called on null; logged and
                // treated as not executable.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                return false;
            }
        }

        public bool Execute(string parameter)
        {
            // The parameter is ignored here, so the whole check lives in CanExecute.
            WorkItem.EventTopics["ShowTilesId"].Fire(this, null, WorkItem, PublicationScope.Global);
            
            return true;
        }
        #endregion
    }
}
