/*
 * Turns four keypad keys into tile navigation: CanExecute accepts a parameter only when it is
 * exactly one of the four keys' string forms, and Execute then fires a global "SelectNextTile" or
 * "SelectPreviousTile" event topic on the WorkItem, passing that WorkItem as the event data. The
 * WorkItem comes from the constructor and can be swapped through the property, which Execute reads
 * at call time.
 */
using System;
using System.Text.RegularExpressions;

using Syravex.Video.Modules.WorkSpace.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Syravex.Video.Modules.WorkSpace.BusinessEntities
{
    /// <summary>
    /// Command which handles changes to the selected tile using the keyboard.
    /// </summary>
    internal class SetSelectedTileUsbKeyboardCommand : IUsbKeyboardCommand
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

        public SetSelectedTileUsbKeyboardCommand(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        #region IUsbKeyboardCommand Members
        public bool CanExecute(string parameter)
        {
            try
            {
                // The key names are joined into one alternation, so a match may start anywhere in
                // the parameter.
                string pattern = string.Format("({0})|({1})|({2})|({3})", ReviewUsbKey.Keypad_4, ReviewUsbKey.Keypad_6, ReviewUsbKey.Keypad_PageUp, ReviewUsbKey.Keypad_PageDown);
                Regex rawRegex = new Regex(pattern);
                System.Text.RegularExpressions.Match patternMatch = rawRegex.Match(parameter);
                if (patternMatch.Success)
                {
                    // A match as long as the whole parameter must start at index zero and cover
                    // all of it, which rejects strings that only contain a key name.
                    if (patternMatch.Length == parameter.Length)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // A null parameter makes Regex.Match throw; it is logged here and reported as not
                // executable.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                return false;
            }
        }

        public bool Execute(string parameter)
        {
            if (parameter == ReviewUsbKey.Keypad_6.ToString() || parameter == ReviewUsbKey.Keypad_PageDown.ToString())
            {
                // Select next tile, call event in monitor which the controller listens to
                WorkItem.EventTopics["SelectNextTile"].Fire(this, null, WorkItem, PublicationScope.Global);
            }
            else if (parameter == ReviewUsbKey.Keypad_4.ToString() || parameter == ReviewUsbKey.Keypad_PageUp.ToString())
            {
                // Select previous tile, call event in monitor which the controller listens to
                WorkItem.EventTopics["SelectPreviousTile"].Fire(this, null, WorkItem, PublicationScope.Global);
            }

            // Returns true even when the parameter matches neither branch and no event fires.
            return true;
        }

        #endregion
    }
}
