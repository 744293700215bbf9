// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.Collections
{
    internal enum CollectionKind
    {
        Items,
        WorkItems,
        Workspaces,
        Commands,
        EventTopics
    }

    /// <summary>
    /// Objects of one type held by a WorkItem under string ids. Objects added or created here are
    /// built up in the WorkItem (injection, event subscriptions, command handlers) and torn down when
    /// removed. The Commands and EventTopics collections create a missing entry on lookup; the
    /// Workspaces collection also searches the parent WorkItems.
    /// </summary>
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly WorkItem m_WorkItem;
        private readonly CollectionKind m_Kind;
        private readonly ItemStore m_Store;

        internal ManagedObjectCollection(WorkItem workItem, CollectionKind kind)
        {
            m_WorkItem = workItem;
            m_Kind = kind;
            m_Store = kind == CollectionKind.Commands || kind == CollectionKind.EventTopics ? new ItemStore() : workItem.Store;
        }

        private bool CreatesOnLookup
        {
            get { return m_Kind == CollectionKind.Commands || m_Kind == CollectionKind.EventTopics; }
        }

        /// <summary>
        /// The object with this id, or null; commands and event topics are created when missing.
        /// </summary>
        public TItem this[string id]
        {
            get
            {
                TItem item = Get(id);
                if (item == null && CreatesOnLookup)
                {
                    lock (m_Store)
                    {
                        item = Get(id);
                        if (item == null)
                        {
                            object created = m_Kind == CollectionKind.Commands ? (object)new Command(m_WorkItem) : new EventTopic(id);
                            item = (TItem)created;
                            m_Store.Add(id, item);
                        }
                    }
                }
                return item;
            }
        }

        /// <summary>The number of objects of this type held here.</summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<string, object> e in m_Store.Snapshot())
                    if (e.Value is TItem)
                        count++;
                return count;
            }
        }

        /// <summary>The object with this id, or null.</summary>
        public TItem Get(string id)
        {
            object item = m_Store.Get(id);
            if (item is TItem)
                return (TItem)item;
            if (m_Kind == CollectionKind.Workspaces && m_WorkItem.Parent != null)
                return (TItem)(object)m_WorkItem.Parent.Workspaces.Get(id);
            return default(TItem);
        }

        /// <summary>The object with this id as the given type, or null.</summary>
        public TTypedItem Get<TTypedItem>(string id) where TTypedItem : TItem
        {
            TItem item = Get(id);
            return item is TTypedItem ? (TTypedItem)item : default(TTypedItem);
        }

        /// <summary>True when an object of this type has the id.</summary>
        public bool Contains(string id)
        {
            return Get(id) != null;
        }

        /// <summary>True when this WorkItem holds the object.</summary>
        internal bool ContainsObject(TItem item)
        {
            return m_Store.ContainsObject(item);
        }

        /// <summary>Adds the object under a new id and builds it up.</summary>
        public void Add(TItem item)
        {
            Add(item, null);
        }

        /// <summary>Adds the object under the id and builds it up; an id in use throws.</summary>
        public void Add(TItem item, string id)
        {
            Guard.ArgumentNotNull(item, "item");
            if (id == null)
                id = Guid.NewGuid().ToString();
            m_Store.Add(id, item);
            try
            {
                switch (m_Kind)
                {
                    case CollectionKind.WorkItems:
                        WorkItem child = (WorkItem)(object)item;
                        child.Attach(m_WorkItem, id);
                        child.FinishBuildUp();
                        break;
                    case CollectionKind.Commands:
                    case CollectionKind.EventTopics:
                        break;
                    default:
                        m_WorkItem.BuildUp(item);
                        break;
                }
            }
            catch
            {
                m_Store.RemoveObject(item);
                throw;
            }
        }

        /// <summary>Builds a new object of the type into the WorkItem under a new id.</summary>
        public TTypedItem AddNew<TTypedItem>() where TTypedItem : TItem
        {
            return (TTypedItem)AddNew(typeof(TTypedItem), null);
        }

        /// <summary>Builds a new object of the type into the WorkItem under the id.</summary>
        public TTypedItem AddNew<TTypedItem>(string id) where TTypedItem : TItem
        {
            return (TTypedItem)AddNew(typeof(TTypedItem), id);
        }

        internal TItem AddNew(Type typeToBuild)
        {
            return AddNew(typeToBuild, null);
        }

        internal TItem AddNew(Type typeToBuild, string id)
        {
            TItem item = (TItem)CabBuilder.Create(typeToBuild, m_WorkItem);
            Add(item, id);
            return item;
        }

        /// <summary>Removes the object and tears it down (a WorkItem is terminated).</summary>
        public void Remove(TItem item)
        {
            if (item == null || !m_Store.RemoveObject(item))
                return;
            if (!CreatesOnLookup)
                m_WorkItem.TearDownIfUnused(item);
        }

        /// <summary>Enumerates the id and object pairs held here.</summary>
        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            foreach (KeyValuePair<string, object> e in m_Store.Snapshot())
                if (e.Value is TItem)
                    yield return new KeyValuePair<string, TItem>(e.Key, (TItem)e.Value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
