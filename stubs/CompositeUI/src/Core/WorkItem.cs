// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>The life state of a <see cref="WorkItem"/>.</summary>
    public enum WorkItemStatus
    {
        /// <summary>Built, not yet activated.</summary>
        Inactive,
        /// <summary>Running.</summary>
        Active,
        /// <summary>Terminated; its items are torn down.</summary>
        Terminated
    }

    /// <summary>
    /// A container of items, services, smart parts, workspaces, child WorkItems, UI extension sites,
    /// commands, event topics and state. Objects added to it are built up: their dependencies are
    /// injected and their event subscriptions and command handlers are wired until they are removed.
    /// </summary>
    public class WorkItem
    {
        private readonly object m_Lock = new object();
        private readonly Dictionary<object, List<Action>> m_Built = new Dictionary<object, List<Action>>(ReferenceComparer.Instance);
        internal readonly ItemStore Store = new ItemStore();
        private string m_ID = Guid.NewGuid().ToString();
        private WorkItem m_Parent;
        private WorkItemStatus m_Status = WorkItemStatus.Inactive;
        private readonly ManagedObjectCollection<object> m_Items;
        private readonly ManagedObjectCollection<object> m_SmartParts;
        private readonly ManagedObjectCollection<WorkItem> m_WorkItems;
        private readonly ManagedObjectCollection<IWorkspace> m_Workspaces;
        private readonly ManagedObjectCollection<Command> m_Commands;
        private readonly ManagedObjectCollection<EventTopic> m_EventTopics;
        private readonly ServiceCollection m_Services;
        private readonly UIExtensionSiteCollection m_UIExtensionSites;
        private readonly State m_State = new State();
        private readonly LightItemCollection m_LightItems = new LightItemCollection();

        /// <summary>Creates a WorkItem; it is a root until it is added to another's WorkItems.</summary>
        public WorkItem()
        {
            m_Items = new ManagedObjectCollection<object>(this, CollectionKind.Items);
            m_SmartParts = new ManagedObjectCollection<object>(this, CollectionKind.Items);
            m_WorkItems = new ManagedObjectCollection<WorkItem>(this, CollectionKind.WorkItems);
            m_Workspaces = new ManagedObjectCollection<IWorkspace>(this, CollectionKind.Workspaces);
            m_Commands = new ManagedObjectCollection<Command>(this, CollectionKind.Commands);
            m_EventTopics = new ManagedObjectCollection<EventTopic>(this, CollectionKind.EventTopics);
            m_Services = new ServiceCollection(this);
            m_UIExtensionSites = new UIExtensionSiteCollection(this);
        }

        /// <summary>The id the WorkItem was added under in its parent.</summary>
        public string ID
        {
            get { return m_ID; }
        }

        /// <summary>The WorkItem this one was added to; null for the root.</summary>
        public WorkItem Parent
        {
            get { return m_Parent; }
        }

        /// <summary>The top of the WorkItem tree.</summary>
        public WorkItem RootWorkItem
        {
            get
            {
                WorkItem w = this;
                while (w.m_Parent != null)
                    w = w.m_Parent;
                return w;
            }
        }

        /// <summary>Every object held by this WorkItem.</summary>
        public ManagedObjectCollection<object> Items
        {
            get { return m_Items; }
        }

        /// <summary>The views held by this WorkItem (they share the store of <see cref="Items"/>).</summary>
        public ManagedObjectCollection<object> SmartParts
        {
            get { return m_SmartParts; }
        }

        /// <summary>The child WorkItems.</summary>
        public ManagedObjectCollection<WorkItem> WorkItems
        {
            get { return m_WorkItems; }
        }

        /// <summary>The workspaces; a lookup by name also searches the parents.</summary>
        public ManagedObjectCollection<IWorkspace> Workspaces
        {
            get { return m_Workspaces; }
        }

        /// <summary>The commands by name, shared by the whole WorkItem tree; the indexer creates them.</summary>
        public ManagedObjectCollection<Command> Commands
        {
            get { return RootWorkItem.m_Commands; }
        }

        /// <summary>The event topics by name, shared by the whole WorkItem tree; the indexer creates them.</summary>
        public ManagedObjectCollection<EventTopic> EventTopics
        {
            get { return RootWorkItem.m_EventTopics; }
        }

        /// <summary>The services; a lookup also searches the parents.</summary>
        public ServiceCollection Services
        {
            get { return m_Services; }
        }

        /// <summary>The UI extension sites; a lookup also searches the parents.</summary>
        public UIExtensionSiteCollection UIExtensionSites
        {
            get { return m_UIExtensionSites; }
        }

        /// <summary>Named values of this WorkItem.</summary>
        public State State
        {
            get { return m_State; }
        }

        /// <summary>Plain named objects kept without being built up.</summary>
        public LightItemCollection LightItems
        {
            get { return m_LightItems; }
        }

        /// <summary>The life state.</summary>
        public WorkItemStatus Status
        {
            get { return m_Status; }
        }

        /// <summary>Starts the WorkItem: it becomes active and <see cref="OnRunStarted"/> runs.</summary>
        public void Run()
        {
            Activate();
            OnRunStarted();
        }

        /// <summary>Called by <see cref="Run"/>.</summary>
        protected virtual void OnRunStarted()
        {
        }

        /// <summary>Called once the WorkItem is added to its parent and its own dependencies are injected.</summary>
        protected virtual void OnBuiltUp(string id)
        {
        }

        /// <summary>Makes the WorkItem active.</summary>
        public void Activate()
        {
            if (m_Status == WorkItemStatus.Terminated)
                throw new InvalidOperationException("The WorkItem is terminated.");
            if (m_Status == WorkItemStatus.Active)
                return;
            m_Status = WorkItemStatus.Active;
        }

        /// <summary>Makes the WorkItem inactive.</summary>
        public void Deactivate()
        {
            if (m_Status != WorkItemStatus.Active)
                return;
            m_Status = WorkItemStatus.Inactive;
        }

        /// <summary>
        /// Terminates the child WorkItems, tears down every item and service and leaves the parent.
        /// </summary>
        public void Terminate()
        {
            if (m_Status == WorkItemStatus.Terminated)
                return;
            foreach (KeyValuePair<string, WorkItem> child in new List<KeyValuePair<string, WorkItem>>(m_WorkItems))
                child.Value.Terminate();
            foreach (object item in Store.Clear())
                TearDown(item);
            m_Services.Clear();
            m_Status = WorkItemStatus.Terminated;
            if (m_Parent != null)
                m_Parent.Store.RemoveObject(this);
        }

        internal void Attach(WorkItem parent, string id)
        {
            if (m_Parent != null && m_Parent != parent)
                throw new InvalidOperationException("The WorkItem already has a parent.");
            m_Parent = parent;
            m_ID = id;
        }

        internal void FinishBuildUp()
        {
            BuildUp(this);
            OnBuiltUp(m_ID);
        }

        /// <summary>
        /// Injects the object's dependencies from this WorkItem and wires its subscriptions and
        /// command handlers; a control is also removed when it is disposed.
        /// </summary>
        internal void BuildUp(object item)
        {
            lock (m_Lock)
            {
                if (m_Built.ContainsKey(item))
                    return;
                m_Built[item] = new List<Action>();
            }
            try
            {
                CabBuilder.InjectProperties(item, this);
                List<Action> undo = item == this ? new List<Action>() : CabBuilder.Wire(item, this);
                Control control = item as Control;
                if (control != null)
                {
                    EventHandler disposed = delegate { RemoveObject(control); };
                    control.Disposed += disposed;
                    undo.Add(delegate { control.Disposed -= disposed; });
                }
                lock (m_Lock)
                {
                    m_Built[item] = undo;
                }
                if (control != null)
                {
                    // The nested workspaces and smart parts leave the WorkItem with the control, so
                    // a view made again finds its own under their names.
                    List<Control> added = new List<Control>();
                    CabBuilder.RegisterChildControls(control, this, added);
                    foreach (Control child in added)
                    {
                        Control nested = child;
                        undo.Add(delegate { RemoveObject(nested); });
                    }
                }
            }
            catch
            {
                TearDown(item);
                throw;
            }
        }

        /// <summary>Removes an object from the items and tears it down.</summary>
        internal void RemoveObject(object item)
        {
            Store.RemoveObject(item);
            TearDownIfUnused(item);
        }

        internal void TearDownIfUnused(object item)
        {
            if (!Store.ContainsObject(item) && !m_Services.ContainsObject(item))
                TearDown(item);
        }

        private void TearDown(object item)
        {
            WorkItem child = item as WorkItem;
            if (child != null && child != this && child.m_Parent == this)
            {
                child.Terminate();
                return;
            }
            List<Action> undo;
            lock (m_Lock)
            {
                if (!m_Built.TryGetValue(item, out undo))
                    return;
                m_Built.Remove(item);
            }
            foreach (Action action in undo)
                action();
        }

        /// <summary>Compares objects by reference, so controls with overridden Equals stay apart.</summary>
        internal sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
