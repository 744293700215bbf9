// Stand-in for the Composite UI Application Block's event broker, written from the callers in the parts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.CompositeUI.TaskRunner;
using Microsoft.Practices.CompositeUI.WinForms.Services;
using Microsoft.Practices.CompositeUI.WorkItems;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>Which subscribers a publication reaches, relative to the publishing WorkItem.</summary>
    public enum PublicationScope
    {
        /// <summary>Every subscriber.</summary>
        Global,
        /// <summary>Subscribers of the publishing WorkItem only.</summary>
        WorkItem,
        /// <summary>Subscribers of the publishing WorkItem and of the WorkItems below it.</summary>
        Descendants
    }

    /// <summary>The thread a subscriber's handler runs on.</summary>
    public enum ThreadOption
    {
        /// <summary>The publisher's thread, before Fire returns.</summary>
        Publisher,
        /// <summary>A thread pool thread.</summary>
        Background,
        /// <summary>The user interface thread, before Fire returns.</summary>
        UserInterface,
        /// <summary>Same as <see cref="UserInterface"/>.</summary>
        UserInterfaceThread = UserInterface,
        /// <summary>Same as <see cref="Publisher"/>.</summary>
        Caller = Publisher
    }

    /// <summary>Subscribes the method to the named topic when its object is built into a WorkItem.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EventSubscriptionAttribute : Attribute
    {
        /// <summary>Subscribes on the publisher's thread.</summary>
        public EventSubscriptionAttribute(string topic)
            : this(topic, ThreadOption.Publisher)
        {
        }

        /// <summary>Subscribes on the given thread.</summary>
        public EventSubscriptionAttribute(string topic, ThreadOption threadOption)
        {
            Topic = topic;
            ThreadOption = threadOption;
        }

        /// <summary>The topic name.</summary>
        public string Topic { get; private set; }

        /// <summary>The thread the handler runs on.</summary>
        public ThreadOption ThreadOption { get; set; }

        /// <summary>Same as <see cref="ThreadOption"/>.</summary>
        public ThreadOption Thread
        {
            get { return ThreadOption; }
            set { ThreadOption = value; }
        }
    }

    /// <summary>
    /// A named event shared by a WorkItem tree. Subscribers are held weakly, so one that is collected
    /// stops receiving.
    /// </summary>
    public class EventTopic
    {
        private readonly string m_Name;
        private readonly List<Subscription> m_Subscriptions = new List<Subscription>();

        internal EventTopic(string name)
        {
            m_Name = name;
        }

        internal string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Subscribes the named method (object sender, an EventArgs parameter) of the subscriber.
        /// </summary>
        public void AddSubscription(object subscriber, string handlerMethodName, WorkItem workItem, ThreadOption threadOption)
        {
            if (subscriber == null)
                throw new ArgumentNullException("subscriber");
            MethodInfo method = FindHandler(subscriber.GetType(), handlerMethodName);
            if (method == null)
                throw new ArgumentException("No handler " + handlerMethodName + " on " + subscriber.GetType(), "handlerMethodName");
            AddSubscription(subscriber, method, workItem, threadOption);
        }

        internal void AddSubscription(object subscriber, MethodInfo method, WorkItem workItem, ThreadOption threadOption)
        {
            Thread thread;
            SynchronizationContext context = UIThread.Capture(out thread);
            Subscription s = new Subscription(subscriber, method, workItem, threadOption, context, thread);
            lock (m_Subscriptions)
            {
                m_Subscriptions.RemoveAll(x => x.Is(subscriber, method));
                m_Subscriptions.Add(s);
            }
        }

        /// <summary>Removes the subscriber's subscription of the named method.</summary>
        public void RemoveSubscription(object subscriber, string handlerMethodName)
        {
            lock (m_Subscriptions)
                m_Subscriptions.RemoveAll(x => x.Target == subscriber && x.Method.Name == handlerMethodName);
        }

        internal void RemoveSubscription(object subscriber, MethodInfo method)
        {
            lock (m_Subscriptions)
                m_Subscriptions.RemoveAll(x => x.Is(subscriber, method));
        }

        /// <summary>
        /// Calls the subscribers the scope reaches from the WorkItem (every one when the WorkItem is
        /// null). Exceptions from handlers run before Fire returns are thrown afterwards in an
        /// <see cref="EventTopicException"/>.
        /// </summary>
        public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
        {
            List<Subscription> targets = new List<Subscription>();
            lock (m_Subscriptions)
            {
                m_Subscriptions.RemoveAll(x => x.Target == null);
                foreach (Subscription s in m_Subscriptions)
                    if (Reaches(s.WorkItem, workItem, scope))
                        targets.Add(s);
            }
            List<Exception> errors = new List<Exception>();
            foreach (Subscription s in targets)
            {
                Exception error = s.Deliver(sender, e, m_Name);
                if (error != null)
                    errors.Add(error);
            }
            if (errors.Count > 0)
                throw new EventTopicException(this, errors);
        }

        private static bool Reaches(WorkItem subscriberWorkItem, WorkItem publisherWorkItem, PublicationScope scope)
        {
            if (publisherWorkItem == null || scope == PublicationScope.Global)
                return true;
            if (scope == PublicationScope.WorkItem)
                return subscriberWorkItem == publisherWorkItem;
            return WorkItemTree.IsSelfOrDescendant(subscriberWorkItem, publisherWorkItem);
        }

        private static MethodInfo FindHandler(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == 2)
                        return m;
            return null;
        }

        private sealed class Subscription
        {
            private readonly WeakReference m_Subscriber;
            internal readonly MethodInfo Method;
            internal readonly WorkItem WorkItem;
            private readonly ThreadOption m_Option;
            private readonly SynchronizationContext m_Context;
            private readonly Thread m_Thread;

            internal Subscription(object subscriber, MethodInfo method, WorkItem workItem, ThreadOption option, SynchronizationContext context, Thread thread)
            {
                m_Thread = thread;
                m_Subscriber = new WeakReference(subscriber);
                Method = method;
                WorkItem = workItem;
                m_Option = option;
                m_Context = context;
            }

            internal object Target
            {
                get { return m_Subscriber.Target; }
            }

            internal bool Is(object subscriber, MethodInfo method)
            {
                return Target == subscriber && Method == method;
            }

            /// <summary>Runs the handler on its thread; returns the exception of a handler run in line.</summary>
            internal Exception Deliver(object sender, EventArgs e, string topic)
            {
                object target = Target;
                if (target == null)
                    return null;
                object[] args = new object[] { sender, e };
                switch (m_Option)
                {
                    case ThreadOption.Background:
                        BackgroundRunner.Run(delegate
                        {
                            Exception error = Invoke(target, args);
                            if (error != null)
                                Trace.TraceError("Event topic {0}: {1}", topic, error);
                        });
                        return null;
                    case ThreadOption.UserInterface:
                        SynchronizationContext context = m_Context;
                        Thread thread = m_Thread;
                        if (context == null)
                            context = UIThread.Capture(out thread);
                        // A user interface thread that has ended runs no more messages: the
                        // handler then runs in line, as where there is no such thread.
                        if (context == null || thread == Thread.CurrentThread || !thread.IsAlive)
                            return Invoke(target, args);
                        Exception uiError = null;
                        context.Send(delegate { uiError = Invoke(target, args); }, null);
                        return uiError;
                    default:
                        return Invoke(target, args);
                }
            }

            private Exception Invoke(object target, object[] args)
            {
                try
                {
                    Method.Invoke(target, args);
                    return null;
                }
                catch (TargetInvocationException ex)
                {
                    return ex.InnerException ?? ex;
                }
                catch (Exception ex)
                {
                    return ex;
                }
            }
        }
    }

    /// <summary>The exceptions thrown by the handlers of one publication.</summary>
    [Serializable]
    public class EventTopicException : Exception
    {
        private readonly ReadOnlyCollection<Exception> m_Exceptions;

        /// <summary>Creates the exception for the topic's handler failures.</summary>
        public EventTopicException(EventTopic topic, IList<Exception> exceptions)
            : base("Handlers of the event topic " + topic.Name + " failed: " + exceptions[0].Message, exceptions[0])
        {
            m_Exceptions = new ReadOnlyCollection<Exception>(exceptions);
        }

        /// <summary>The handlers' exceptions.</summary>
        public ReadOnlyCollection<Exception> Exceptions
        {
            get { return m_Exceptions; }
        }
    }
}
