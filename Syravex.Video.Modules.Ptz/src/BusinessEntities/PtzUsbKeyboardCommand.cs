/*
 * Turns USB keyboard input into a preset request. CanExecute checks that the input is digits
 * followed by the Enter key's text and stores the number. Execute then publishes that number
 * globally. Both calls share m_Preset, so Execute must follow a successful CanExecute; otherwise
 * it sends the last stored value, or -1 if none was stored.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class PtzUsbKeyboardCommand:IUsbKeyboardCommand
    {
        #region Private Members
        private WorkItem m_WorkItem;

        /// <summary>
        /// Preset number parsed by the last successful CanExecute; -1 until then.
        /// </summary>
        private int m_Preset;
        #endregion Private Members

        #region Properties
            public WorkItem WorkItem
            {
                get { return m_WorkItem; }
                set { m_WorkItem = value; }
            }
        #endregion Properties

        #region Constructor
        public PtzUsbKeyboardCommand(WorkItem workItem)
        {
            m_WorkItem = workItem;
            m_Preset = -1;
        }
        #endregion Constructor

        #region IUsbKeyboardCommand Members
         public bool CanExecute(string parameter)
        {
            try
            {
                string pattern = string.Format(@"^[0-9]+({0})", ReviewUsbKey.Enter);
                Regex regex = new Regex(pattern);
                Match match = regex.Match(parameter);

                // The pattern is anchored only at the start, so this length check rejects input
                // that has anything after the Enter text.
                if (match.Success && match.Length == parameter.Length)
                {
                    int index = parameter.IndexOf(ReviewUsbKey.Enter.ToString());

                    if (index >= 0)
                    {
                        // For input 12 followed by the Enter text, the part before Enter is "12",
                        // so m_Preset becomes 12.
                        string strNumber = parameter.Substring(0, index);

                        int number;
                        // TryParse fails on digits beyond the int range, so such input returns
                        // false instead of throwing.
                        bool successNumber = Int32.TryParse(strNumber, out number);
                        if (successNumber)
                        {
                            m_Preset = number;
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                // A null parameter makes Regex.Match throw; the error is logged here and the input
                // is reported as not executable.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return false;
            }
        }

        public bool Execute(string parameter)
        {
            EventArgs<int> eventArgs = new EventArgs<int>(m_Preset);
            // Global scope lets subscribers outside this work item receive the preset number.
            WorkItem.EventTopics["UsbKeyboardPresetRequested"].Fire(this, eventArgs, WorkItem, PublicationScope.Global);

            return (true);
        }
        #endregion

    }
}
