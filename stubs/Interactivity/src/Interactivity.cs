// Stand-in for System.Windows.Interactivity, written from its callers in 017: the behaviors
// (Behavior<T>, AssociatedObject, OnAttached) and the Interaction.Behaviors collection that
// TimelineView.xaml fills. A behavior added to an element's collection is attached to that
// element. Compile only here: WPF does not run under Mono.
using System;
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Behaviour added to a <see cref="DependencyObject"/> through <see cref="Interaction"/>; a
    /// Freezable, so bindings on its properties find the element's data context.
    /// </summary>
    public abstract class Behavior : Freezable
    {
        private readonly Type m_AssociatedType;
        private DependencyObject m_AssociatedObject;

        /// <summary>
        /// Creates a behavior for objects of <paramref name="associatedType"/>.
        /// </summary>
        protected Behavior(Type associatedType)
        {
            m_AssociatedType = associatedType;
        }

        /// <summary>
        /// The object the behavior is attached to, null before <see cref="Attach"/>.
        /// </summary>
        protected DependencyObject AssociatedObjectCore
        {
            get { return m_AssociatedObject; }
        }

        /// <summary>
        /// Attaches the behavior to <paramref name="dependencyObject"/> and calls
        /// <see cref="OnAttached"/>. A behavior is attached to one object only.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == m_AssociatedObject)
                return;
            if (m_AssociatedObject != null)
                throw new InvalidOperationException("The behavior is already attached to another object.");
            if (dependencyObject != null && !m_AssociatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException("The behavior cannot be attached to a " + dependencyObject.GetType().Name + ".");
            m_AssociatedObject = dependencyObject;
            OnAttached();
        }

        /// <summary>
        /// Called once the behavior is attached; the place to hook the object's events.
        /// </summary>
        protected virtual void OnAttached()
        {
        }

        /// <inheritdoc/>
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// Behavior for objects of type <typeparamref name="T"/>.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        /// <summary>
        /// Creates the behavior.
        /// </summary>
        protected Behavior()
            : base(typeof(T))
        {
        }

        /// <summary>
        /// The element the behavior is attached to.
        /// </summary>
        protected T AssociatedObject
        {
            get { return (T)AssociatedObjectCore; }
        }
    }

    /// <summary>
    /// The behaviors of one object; each behavior added is attached to that object.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject m_Owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            m_Owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
                return;
            foreach (Behavior behavior in e.NewItems)
                behavior.Attach(m_Owner);
        }

        /// <inheritdoc/>
        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection(m_Owner);
        }
    }

    /// <summary>
    /// Holds the behaviors of WPF objects (XAML: &lt;i:Interaction.Behaviors&gt;).
    /// </summary>
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The behaviors of <paramref name="obj"/>, created on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
