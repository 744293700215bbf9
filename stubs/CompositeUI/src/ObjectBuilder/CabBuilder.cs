// Stand-in for the Composite UI Application Block's ObjectBuilder, written from the callers in the parts.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.ObjectBuilder
{
    /// <summary>
    /// Builds objects into a WorkItem: picks the constructor, resolves its parameters, injects the
    /// [ServiceDependency] and [CreateNew] properties, wires [EventSubscription] and [CommandHandler]
    /// methods, and registers the [SmartPart] controls and workspaces nested in a control.
    /// </summary>
    internal static class CabBuilder
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Creates an instance of the type through its injection constructor.</summary>
        internal static object Create(Type type, WorkItem workItem)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new ArgumentException("Cannot build the abstract type " + type);
            ConstructorInfo ctor = SelectConstructor(type);
            ParameterInfo[] parameters = ctor.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                args[i] = ResolveParameter(parameters[i], workItem);
            try
            {
                return ctor.Invoke(args);
            }
            catch (TargetInvocationException ex)
            {
                throw Rethrow(ex);
            }
        }

        private static ConstructorInfo SelectConstructor(Type type)
        {
            ConstructorInfo[] all = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (ConstructorInfo c in all)
                if (c.IsDefined(typeof(InjectionConstructorAttribute), false))
                    return c;
            ConstructorInfo[] publicOnes = type.GetConstructors();
            if (publicOnes.Length == 1)
                return publicOnes[0];
            ConstructorInfo parameterless = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (parameterless != null)
                return parameterless;
            if (publicOnes.Length > 0)
                return publicOnes[0];
            throw new InvalidOperationException("No constructor to build " + type);
        }

        private static object ResolveParameter(ParameterInfo parameter, WorkItem workItem)
        {
            Type type = parameter.ParameterType;
            ServiceDependencyAttribute service = (ServiceDependencyAttribute)Attribute.GetCustomAttribute(parameter, typeof(ServiceDependencyAttribute));
            if (service != null)
                return ResolveService(service.Type ?? type, workItem, service.Required);
            if (parameter.IsDefined(typeof(CreateNewAttribute), false))
                return workItem.Items.AddNew(type);
            // An unmarked parameter takes a registered service, else a new instance of its type.
            object found = ResolveService(type, workItem, false);
            if (found != null)
                return found;
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            if (type == typeof(string) || type.IsAbstract || type.IsInterface)
                return null;
            object created = Create(type, workItem);
            InjectProperties(created, workItem);
            return created;
        }

        internal static object ResolveService(Type type, WorkItem workItem, bool required)
        {
            if (workItem == null)
            {
                if (required)
                    throw new ServiceMissingException(type);
                return null;
            }
            return workItem.Services.Get(type, required);
        }

        /// <summary>Sets the [ServiceDependency] and [CreateNew] properties of the object.</summary>
        internal static void InjectProperties(object target, WorkItem workItem)
        {
            HashSet<string> seen = new HashSet<string>();
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (PropertyInfo property in t.GetProperties(Members))
                {
                    if (!seen.Add(property.Name) || property.GetIndexParameters().Length > 0)
                        continue;
                    MethodInfo setter = property.GetSetMethod(true);
                    if (setter == null)
                        continue;
                    ServiceDependencyAttribute service = (ServiceDependencyAttribute)Attribute.GetCustomAttribute(property, typeof(ServiceDependencyAttribute), true);
                    object value;
                    if (service != null)
                    {
                        value = ResolveService(service.Type ?? property.PropertyType, workItem, service.Required);
                        if (value == null)
                            continue;
                    }
                    else if (Attribute.IsDefined(property, typeof(CreateNewAttribute), true))
                    {
                        value = workItem.Items.AddNew(property.PropertyType);
                    }
                    else
                    {
                        continue;
                    }
                    try
                    {
                        setter.Invoke(target, new object[] { value });
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw Rethrow(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes the [EventSubscription] methods and attaches the [CommandHandler] methods; the
        /// returned actions undo it.
        /// </summary>
        internal static List<Action> Wire(object target, WorkItem workItem)
        {
            List<Action> undo = new List<Action>();
            HashSet<MethodInfo> seen = new HashSet<MethodInfo>();
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(Members))
                {
                    if (!seen.Add(method.GetBaseDefinition()))
                        continue;
                    foreach (EventSubscriptionAttribute a in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                    {
                        EventTopic topic = workItem.EventTopics[a.Topic];
                        MethodInfo handler = method;
                        topic.AddSubscription(target, handler, workItem, a.ThreadOption);
                        undo.Add(delegate { topic.RemoveSubscription(target, handler); });
                    }
                    foreach (CommandHandlerAttribute a in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                    {
                        Command command = workItem.Commands[a.CommandName];
                        EventHandler handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), target, method);
                        command.ExecuteAction += handler;
                        undo.Add(delegate { command.ExecuteAction -= handler; });
                    }
                }
            }
            return undo;
        }

        /// <summary>
        /// Adds the nested workspaces (by control name) and [SmartPart] controls of a control to the
        /// WorkItem, so they are built up too; each one added goes into <paramref name="added"/>.
        /// </summary>
        internal static void RegisterChildControls(Control control, WorkItem workItem, List<Control> added)
        {
            Control[] children = new Control[control.Controls.Count];
            control.Controls.CopyTo(children, 0);
            foreach (Control child in children)
            {
                if (workItem.Items.ContainsObject(child))
                    continue;
                if (child is IWorkspace && !String.IsNullOrEmpty(child.Name) && !workItem.Items.Contains(child.Name))
                {
                    workItem.Workspaces.Add((IWorkspace)child, child.Name);
                    added.Add(child);
                }
                else if (child.GetType().IsDefined(typeof(SmartPartAttribute), true))
                {
                    string id = String.IsNullOrEmpty(child.Name) || workItem.Items.Contains(child.Name) ? null : child.Name;
                    workItem.SmartParts.Add(child, id);
                    added.Add(child);
                }
                else
                {
                    RegisterChildControls(child, workItem, added);
                }
            }
        }

        /// <summary>Throws the exception a reflected call raised, keeping its stack trace.</summary>
        internal static Exception Rethrow(TargetInvocationException ex)
        {
            if (ex.InnerException != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            return ex;
        }
    }
}
