// Stand-in for the Composite UI Application Block's commands, written from the callers in the parts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Commands
{
    /// <summary>Whether a command runs and how its invokers show it.</summary>
    public enum CommandStatus
    {
        /// <summary>Runs; invokers enabled.</summary>
        Enabled,
        /// <summary>Does not run; invokers disabled.</summary>
        Disabled,
        /// <summary>Does not run; invokers hidden.</summary>
        Unavailable
    }

    /// <summary>Attaches the method (object sender, EventArgs e) to the named command's execution.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        /// <summary>Names the command.</summary>
        public CommandHandlerAttribute(string commandName)
        {
            CommandName = commandName;
        }

        /// <summary>The command name.</summary>
        public string CommandName { get; private set; }
    }

    /// <summary>Event arguments carrying the invoker (or other object) that raised a command.</summary>
    public class CommandEventArgs<T> : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CommandEventArgs(T data)
        {
            Data = data;
        }

        /// <summary>The carried object.</summary>
        public T Data { get; private set; }
    }

    /// <summary>
    /// A named action: its handlers run on <see cref="Execute"/> or when an invoker's event fires
    /// (then the arguments are a <see cref="CommandEventArgs{T}"/> carrying the invoker), while the
    /// status is Enabled. Adapters keep the invokers in step with the status.
    /// </summary>
    public class Command
    {
        private readonly WorkItem m_WorkItem;
        private readonly List<CommandAdapter> m_Adapters = new List<CommandAdapter>();
        private CommandStatus m_Status = CommandStatus.Enabled;

        internal Command(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        /// <summary>The status; a change raises <see cref="Changed"/>.</summary>
        public CommandStatus Status
        {
            get { return m_Status; }
            set
            {
                if (m_Status == value)
                    return;
                m_Status = value;
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when the status changes.</summary>
        public event EventHandler Changed;

        /// <summary>The handlers that run when the command executes.</summary>
        public event EventHandler ExecuteAction;

        /// <summary>Runs the handlers when the command is enabled.</summary>
        public void Execute()
        {
            Execute(EventArgs.Empty);
        }

        /// <summary>Runs the handlers with the arguments when the command is enabled.</summary>
        public void Execute(EventArgs e)
        {
            EventHandler handlers = ExecuteAction;
            if (m_Status == CommandStatus.Enabled && handlers != null)
                handlers(this, e);
        }

        /// <summary>
        /// Makes the invoker's event run the command, through the adapter registered for its type.
        /// </summary>
        public void AddInvoker(object invoker, string eventName)
        {
            if (invoker == null)
                throw new ArgumentNullException("invoker");
            ICommandAdapterMapService map = m_WorkItem.RootWorkItem.Services.Get<ICommandAdapterMapService>() ?? CommandAdapterMapService.Default;
            CommandAdapter adapter = map.CreateAdapter(invoker.GetType());
            adapter.AddInvoker(invoker, eventName);
            AddCommandAdapter(adapter);
        }

        /// <summary>Detaches the invoker's event from the command.</summary>
        public void RemoveInvoker(object invoker, string eventName)
        {
            if (invoker == null)
                return;
            foreach (CommandAdapter adapter in m_Adapters.ToArray())
            {
                if (!adapter.ContainsInvoker(invoker))
                    continue;
                adapter.RemoveInvoker(invoker, eventName);
                if (adapter.InvokerCount == 0)
                    RemoveCommandAdapter(adapter);
            }
        }

        private void AddCommandAdapter(CommandAdapter adapter)
        {
            m_Adapters.Add(adapter);
            adapter.BindCommand(this);
        }

        private void RemoveCommandAdapter(CommandAdapter adapter)
        {
            if (m_Adapters.Remove(adapter))
                adapter.UnbindCommand(this);
        }
    }

    /// <summary>Connects invokers to the commands it is bound to.</summary>
    public abstract class CommandAdapter
    {
        private readonly List<Command> m_Commands = new List<Command>();

        /// <summary>Makes the invoker's event run the bound commands.</summary>
        public abstract void AddInvoker(object invoker, string eventName);

        /// <summary>Detaches the invoker's event.</summary>
        public abstract void RemoveInvoker(object invoker, string eventName);

        /// <summary>True when the adapter holds the invoker.</summary>
        public abstract bool ContainsInvoker(object invoker);

        /// <summary>The number of invokers held.</summary>
        public abstract int InvokerCount { get; }

        /// <summary>Binds the command and brings the invokers in step with its status.</summary>
        public virtual void BindCommand(Command command)
        {
            m_Commands.Add(command);
            command.Changed += CommandChanged;
            OnCommandChanged(command);
        }

        /// <summary>Unbinds the command.</summary>
        public virtual void UnbindCommand(Command command)
        {
            command.Changed -= CommandChanged;
            m_Commands.Remove(command);
        }

        /// <summary>Runs the bound commands with the arguments.</summary>
        protected virtual void FireCommand(EventArgs e)
        {
            foreach (Command command in m_Commands.ToArray())
                command.Execute(e);
        }

        /// <summary>Called when a bound command's status changes.</summary>
        protected virtual void OnCommandChanged(Command command)
        {
        }

        private void CommandChanged(object sender, EventArgs e)
        {
            OnCommandChanged((Command)sender);
        }
    }

    /// <summary>
    /// An adapter that runs its commands when a named event of an invoker fires, passing a
    /// <see cref="CommandEventArgs{T}"/> that carries the invoker.
    /// </summary>
    public class EventCommandAdapter<TInvoker> : CommandAdapter where TInvoker : class
    {
        private readonly Dictionary<TInvoker, List<string>> m_Invokers = new Dictionary<TInvoker, List<string>>();
        private readonly Dictionary<KeyValuePair<TInvoker, string>, Delegate> m_Handlers = new Dictionary<KeyValuePair<TInvoker, string>, Delegate>();

        /// <summary>Creates an adapter without invokers.</summary>
        public EventCommandAdapter()
        {
        }

        /// <summary>Creates an adapter for the invoker's event.</summary>
        public EventCommandAdapter(TInvoker invoker, string eventName)
        {
            AddInvoker(invoker, eventName);
        }

        /// <summary>The invokers and the events of each that run the commands.</summary>
        public Dictionary<TInvoker, List<string>> Invokers
        {
            get { return m_Invokers; }
        }

        /// <inheritdoc/>
        public override int InvokerCount
        {
            get { return m_Invokers.Count; }
        }

        /// <inheritdoc/>
        public override void AddInvoker(object invoker, string eventName)
        {
            TInvoker typed = (TInvoker)invoker;
            EventInfo info = invoker.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                throw new ArgumentException("No event " + eventName + " on " + invoker.GetType(), "eventName");
            KeyValuePair<TInvoker, string> key = new KeyValuePair<TInvoker, string>(typed, eventName);
            if (m_Handlers.ContainsKey(key))
                return;
            MethodInfo method = typeof(EventCommandAdapter<TInvoker>).GetMethod("InvokerEventHandler", BindingFlags.Instance | BindingFlags.NonPublic);
            Delegate handler = Delegate.CreateDelegate(info.EventHandlerType, this, method);
            info.AddEventHandler(invoker, handler);
            m_Handlers.Add(key, handler);
            List<string> events;
            if (!m_Invokers.TryGetValue(typed, out events))
                m_Invokers.Add(typed, events = new List<string>());
            events.Add(eventName);
        }

        /// <inheritdoc/>
        public override void RemoveInvoker(object invoker, string eventName)
        {
            TInvoker typed = invoker as TInvoker;
            KeyValuePair<TInvoker, string> key = new KeyValuePair<TInvoker, string>(typed, eventName);
            Delegate handler;
            if (typed == null || !m_Handlers.TryGetValue(key, out handler))
                return;
            invoker.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).RemoveEventHandler(invoker, handler);
            m_Handlers.Remove(key);
            List<string> events = m_Invokers[typed];
            events.Remove(eventName);
            if (events.Count == 0)
                m_Invokers.Remove(typed);
        }

        /// <inheritdoc/>
        public override bool ContainsInvoker(object invoker)
        {
            TInvoker typed = invoker as TInvoker;
            return typed != null && m_Invokers.ContainsKey(typed);
        }

        private void InvokerEventHandler(object sender, EventArgs e)
        {
            FireCommand(e as CommandEventArgs<object> ?? new CommandEventArgs<object>(sender));
        }
    }

    /// <summary>Chooses the command adapter type for an invoker type.</summary>
    public interface ICommandAdapterMapService
    {
        /// <summary>Maps invokers of the type (and types derived from it) to the adapter type.</summary>
        void Register(Type invokerType, Type adapterType);

        /// <summary>A new adapter for the invoker type; an event adapter when none is mapped.</summary>
        CommandAdapter CreateAdapter(Type invokerType);
    }

    /// <summary>
    /// The map from invoker types to command adapters; tool strip items and controls are mapped to
    /// adapters that enable, disable and hide them with the command status.
    /// </summary>
    public class CommandAdapterMapService : ICommandAdapterMapService
    {
        internal static readonly CommandAdapterMapService Default = new CommandAdapterMapService();
        private readonly Dictionary<Type, Type> m_Map = new Dictionary<Type, Type>();

        /// <summary>Creates the map with the Windows Forms adapters.</summary>
        public CommandAdapterMapService()
        {
            m_Map[typeof(System.Windows.Forms.ToolStripItem)] = typeof(WinForms.ToolStripItemCommandAdapter);
            m_Map[typeof(System.Windows.Forms.Control)] = typeof(WinForms.ControlCommandAdapter);
        }

        /// <inheritdoc/>
        public void Register(Type invokerType, Type adapterType)
        {
            lock (m_Map)
                m_Map[invokerType] = adapterType;
        }

        /// <inheritdoc/>
        public CommandAdapter CreateAdapter(Type invokerType)
        {
            lock (m_Map)
            {
                for (Type t = invokerType; t != null; t = t.BaseType)
                {
                    Type adapterType;
                    if (m_Map.TryGetValue(t, out adapterType))
                        return (CommandAdapter)Activator.CreateInstance(adapterType);
                }
            }
            return new EventCommandAdapter<object>();
        }
    }
}
