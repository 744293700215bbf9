// Stand-in for the Composite UI Application Block's UI extension sites, written from the callers in the parts.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    /// <summary>Adds elements to, and removes them from, one UI element such as a tool strip.</summary>
    public interface IUIElementAdapter
    {
        /// <summary>Adds the element; returns the element added.</summary>
        object Add(object uiElement);

        /// <summary>Removes the element.</summary>
        void Remove(object uiElement);

        /// <summary>Clears what the adapter manages.</summary>
        void Clear();
    }

    /// <summary>A typed <see cref="IUIElementAdapter"/>.</summary>
    public abstract class UIElementAdapter<TUIElement> : IUIElementAdapter
    {
        object IUIElementAdapter.Add(object uiElement)
        {
            Guard.ArgumentNotNull(uiElement, "uiElement");
            return Add((TUIElement)uiElement);
        }

        void IUIElementAdapter.Remove(object uiElement)
        {
            Guard.ArgumentNotNull(uiElement, "uiElement");
            Remove((TUIElement)uiElement);
        }

        /// <summary>Adds the element; returns the element added.</summary>
        protected abstract TUIElement Add(TUIElement uiElement);

        /// <summary>Removes the element.</summary>
        protected abstract void Remove(TUIElement uiElement);

        /// <summary>Clears what the adapter manages; nothing by default.</summary>
        public virtual void Clear()
        {
        }
    }

    /// <summary>Makes adapters for the UI elements it supports.</summary>
    public interface IUIElementAdapterFactory
    {
        /// <summary>A new adapter for the element.</summary>
        IUIElementAdapter GetAdapter(object uiElement);

        /// <summary>True when the factory makes adapters for the element.</summary>
        bool Supports(object uiElement);
    }

    /// <summary>The factories that turn a registered UI element into its adapter.</summary>
    public interface IUIElementAdapterFactoryCatalog
    {
        /// <summary>Adds a factory; the latest registered is asked first.</summary>
        void RegisterFactory(IUIElementAdapterFactory factory);

        /// <summary>The factory for the element; throws when none supports it.</summary>
        IUIElementAdapterFactory GetFactory(object uiElement);
    }

    /// <summary>The factory catalog; it starts with the Windows Forms tool strip factory.</summary>
    public class UIElementAdapterFactoryCatalog : IUIElementAdapterFactoryCatalog
    {
        internal static readonly UIElementAdapterFactoryCatalog Default = new UIElementAdapterFactoryCatalog();
        private readonly List<IUIElementAdapterFactory> m_Factories = new List<IUIElementAdapterFactory>();

        /// <summary>Creates the catalog with the tool strip factory.</summary>
        public UIElementAdapterFactoryCatalog()
        {
            m_Factories.Add(new WinForms.ToolStripUIAdapterFactory());
        }

        /// <inheritdoc/>
        public void RegisterFactory(IUIElementAdapterFactory factory)
        {
            Guard.ArgumentNotNull(factory, "factory");
            lock (m_Factories)
                m_Factories.Add(factory);
        }

        /// <inheritdoc/>
        public IUIElementAdapterFactory GetFactory(object uiElement)
        {
            lock (m_Factories)
                for (int i = m_Factories.Count - 1; i >= 0; i--)
                    if (m_Factories[i].Supports(uiElement))
                        return m_Factories[i];
            throw new ArgumentException("No UI adapter factory supports " + uiElement.GetType(), "uiElement");
        }
    }

    /// <summary>Puts items of a site's tool strip in a named order under a header item.</summary>
    public interface IOrderedMenuItems
    {
        /// <summary>Registers the order of the items under the header.</summary>
        void OrderMenuItems(string headerMenuItemName, params string[] orderedList);
    }

    /// <summary>Selects one item of a site.</summary>
    public interface ISelectMenuItem
    {
        /// <summary>Selects the item.</summary>
        void SelectMenuItem(object item);

        /// <summary>The selected item's text.</summary>
        string SelectedMenuItem { get; }
    }

    /// <summary>Finds an item of a site by header and name, so its checked state can be updated.</summary>
    public interface IUpateChackedState
    {
        /// <summary>The item named under the header, or null.</summary>
        object GetMenuItem(string headerMenuItem, string itemName);
    }
}

namespace Microsoft.Practices.CompositeUI
{
    using Microsoft.Practices.CompositeUI.UIElements;

    /// <summary>A named place in the shell that modules add UI elements to, through its adapter.</summary>
    public class UIExtensionSite
    {
        private readonly IUIElementAdapter m_Adapter;
        private readonly List<object> m_Items = new List<object>();

        internal UIExtensionSite(IUIElementAdapter adapter)
        {
            m_Adapter = adapter;
        }

        /// <summary>The adapter of the site's UI element.</summary>
        public IUIElementAdapter Adapter
        {
            get { return m_Adapter; }
        }

        /// <summary>Adds the element through the adapter; returns the element added.</summary>
        public TElement Add<TElement>(TElement uiElement)
        {
            object added = m_Adapter.Add(uiElement);
            lock (m_Items)
                m_Items.Add(uiElement);
            return added is TElement ? (TElement)added : uiElement;
        }

        /// <summary>Removes an element added through the site.</summary>
        public void Remove(object uiElement)
        {
            bool removed;
            lock (m_Items)
                removed = m_Items.Remove(uiElement);
            if (removed)
                m_Adapter.Remove(uiElement);
        }

        /// <summary>True when the element was added through the site.</summary>
        public bool Contains(object uiElement)
        {
            lock (m_Items)
                return m_Items.Contains(uiElement);
        }

        /// <summary>The first element added through the site that matches, or null.</summary>
        public object Find(Predicate<object> match)
        {
            lock (m_Items)
                return m_Items.Find(match);
        }

        /// <summary>Clears the adapter and forgets the elements added.</summary>
        public void Clear()
        {
            m_Adapter.Clear();
            lock (m_Items)
                m_Items.Clear();
        }

        /// <summary>The adapter's item under the header with the name, or null when it has no lookup.</summary>
        public object GetMenuItem(string headerMenuItem, string itemName)
        {
            IUpateChackedState lookup = m_Adapter as IUpateChackedState;
            return lookup == null ? null : lookup.GetMenuItem(headerMenuItem, itemName);
        }

        /// <summary>Has the adapter order the items under the header, when it orders items.</summary>
        public void OrderMenuItems(string headerMenuItemName, params string[] orderedList)
        {
            IOrderedMenuItems ordered = m_Adapter as IOrderedMenuItems;
            if (ordered != null)
                ordered.OrderMenuItems(headerMenuItemName, orderedList);
        }
    }

    /// <summary>The UI extension sites of a WorkItem; a lookup also searches the parents.</summary>
    public class UIExtensionSiteCollection
    {
        private readonly WorkItem m_WorkItem;
        private readonly Dictionary<string, UIExtensionSite> m_Sites = new Dictionary<string, UIExtensionSite>();

        internal UIExtensionSiteCollection(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        /// <summary>The site; an unknown name throws <see cref="KeyNotFoundException"/>.</summary>
        public UIExtensionSite this[string siteName]
        {
            get
            {
                UIExtensionSite site = Find(siteName);
                if (site == null)
                    throw new KeyNotFoundException("No UI extension site " + siteName + " is registered.");
                return site;
            }
        }

        /// <summary>True when the site is registered here or in a parent.</summary>
        public bool Contains(string siteName)
        {
            return Find(siteName) != null;
        }

        /// <summary>
        /// Registers the element (or adapter) as a site; the adapter comes from the factory catalog
        /// service. A name in use throws.
        /// </summary>
        public void RegisterSite(string siteName, object uiElement)
        {
            Guard.ArgumentNotNull(siteName, "siteName");
            Guard.ArgumentNotNull(uiElement, "uiElement");
            IUIElementAdapter adapter = uiElement as IUIElementAdapter;
            if (adapter == null)
            {
                IUIElementAdapterFactoryCatalog catalog = m_WorkItem.Services.Get<IUIElementAdapterFactoryCatalog>() ?? UIElementAdapterFactoryCatalog.Default;
                adapter = catalog.GetFactory(uiElement).GetAdapter(uiElement);
            }
            lock (m_Sites)
            {
                if (m_Sites.ContainsKey(siteName))
                    throw new ArgumentException("The UI extension site " + siteName + " is already registered.", "siteName");
                m_Sites.Add(siteName, new UIExtensionSite(adapter));
            }
        }

        /// <summary>Unregisters the site from this WorkItem; its elements stay where they are.</summary>
        public void UnregisterSite(string siteName)
        {
            lock (m_Sites)
                m_Sites.Remove(siteName);
        }

        private UIExtensionSite Find(string siteName)
        {
            for (WorkItem w = m_WorkItem; w != null; w = w.Parent)
            {
                UIExtensionSiteCollection sites = w.UIExtensionSites;
                lock (sites.m_Sites)
                {
                    UIExtensionSite site;
                    if (sites.m_Sites.TryGetValue(siteName, out site))
                        return site;
                }
            }
            return null;
        }
    }
}
