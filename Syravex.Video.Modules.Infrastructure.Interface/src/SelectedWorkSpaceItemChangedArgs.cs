using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// Item changed 
    /// It is returned with the event on changing selected  Item
    /// </summary>
    public class SelectedWorkSpaceItemChangedArgs : System.EventArgs
    {
        private object m_OldItem;
        private object m_NewItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="newItem">new selected player</param>
        /// <param name="oldItem">old selected player</param>
        public SelectedWorkSpaceItemChangedArgs(object newItem, object oldItem)
        {
            m_OldItem = oldItem;
            m_NewItem = newItem;
        }

        /// <summary>
        /// The item that was selected before the change.
        /// </summary>
        public object OldItem
        {
            get { return m_OldItem; }
            set { m_OldItem = value; }
        }

        public object NewItem
        {
            get { return m_NewItem; }
            set { m_NewItem = value; }
        }
    }

}
