/*
 * Adapts an ExtendedToolBarStrip to the CompositeUI element-adapter model. Wrapped menu items
 * added or removed through the adapter go straight to the strip's own Add and Remove methods. Menu
 * ordering, lookup of a menu item by header and name, and the selected item's name are also
 * delegated to the strip, so this class keeps no item state of its own.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    public class ExtendedToolStripBarItemCollection : UIElementAdapter<ExtendedToolBarMenuItemWrapper>,IOrderedMenuItems,ISelectMenuItem,IUpateChackedState
    {
        private ExtendedToolBarStrip m_StripBar;

        public ExtendedToolStripBarItemCollection(ExtendedToolBarStrip stripBar)
        {
            Guard.ArgumentNotNull(stripBar, "stripBar");
            m_StripBar = stripBar;
        }

        protected override ExtendedToolBarMenuItemWrapper Add(ExtendedToolBarMenuItemWrapper uiElement)
        {
            // Add throws InvalidOperationException when no strip is set, whereas Remove does
            // nothing in that case.
            if (m_StripBar == null)
            {
                throw new InvalidOperationException();
            }
            m_StripBar.Add(uiElement);
            return uiElement;
        }

        protected override void Remove(ExtendedToolBarMenuItemWrapper uiElement)
        {
            if (m_StripBar != null)
            {
                m_StripBar.Remove(uiElement);
            }
        }

        protected virtual int GetInsertingIndex(object uiElement)
        {
            return -1;
        }

        /// <summary>
        /// Derived adapters can replace the strip after construction; later Add, Remove and
        /// delegated calls then act on the new strip.
        /// </summary>
        protected ExtendedToolBarStrip InternalCollection
        {
            get { return m_StripBar; }
            set { m_StripBar = value; }
        }

        #region IOrderedMenuItems Members

        public void OrderMenuItems(string headerMenuItemName, params string[] orderedList)
        {
            // Both arguments pass unchanged to the strip. Because of params, callers can list
            // names inline, e.g. OrderMenuItems("File", "Open", "Save").
            m_StripBar.RegisterMenuItemsOrder(headerMenuItemName,orderedList);
        }

        #endregion

        #region ISelectMenuItem Members

        public object GetMenuItem(string heaerMenuItem,string itemName)
        {
            return m_StripBar.GetMenuItem(heaerMenuItem,itemName);
        }

        public void SelectMenuItem(object item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string SelectedMenuItem
        {
            get { return m_StripBar.SelectedMenuItem; }
        }

        #endregion

        #region IClearable Members

        public override void Clear()
        {
            
        }

        #endregion
    }
}
