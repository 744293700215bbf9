// Stand-in for the Composite UI Application Block's smart parts and workspaces, written from the callers in the parts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>Marks a view class; nested controls of such classes are built into their view's WorkItem.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmartPartAttribute : Attribute
    {
    }

    /// <summary>How a workspace presents a smart part.</summary>
    public interface ISmartPartInfo
    {
        /// <summary>The title.</summary>
        string Title { get; set; }

        /// <summary>The description.</summary>
        string Description { get; set; }
    }

    /// <summary>The basic smart part information: a title and a description.</summary>
    public class SmartPartInfo : Component, ISmartPartInfo
    {
        /// <summary>Creates empty information.</summary>
        public SmartPartInfo()
        {
        }

        /// <summary>Creates the information.</summary>
        public SmartPartInfo(string title, string description)
        {
            Title = title;
            Description = description;
        }

        /// <inheritdoc/>
        public string Title { get; set; }

        /// <inheritdoc/>
        public string Description { get; set; }

        /// <summary>The source when it is a <typeparamref name="TSmartPartInfo"/>; else a new one with its title and description.</summary>
        public static TSmartPartInfo ConvertTo<TSmartPartInfo>(ISmartPartInfo source) where TSmartPartInfo : ISmartPartInfo, new()
        {
            if (source is TSmartPartInfo)
                return (TSmartPartInfo)source;
            TSmartPartInfo info = new TSmartPartInfo();
            if (source != null)
            {
                info.Title = source.Title;
                info.Description = source.Description;
            }
            return info;
        }
    }

    /// <summary>A designer component that holds smart part information for a view.</summary>
    public class SmartPartInfoProvider : Component
    {
    }

    /// <summary>Names the smart part an event is about.</summary>
    public class WorkspaceEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public WorkspaceEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        /// <summary>The smart part.</summary>
        public object SmartPart { get; private set; }
    }

    /// <summary>Names the smart part about to close; setting Cancel keeps it open.</summary>
    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public WorkspaceCancelEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        /// <summary>The smart part.</summary>
        public object SmartPart { get; private set; }
    }

    /// <summary>A place where smart parts are shown.</summary>
    public interface IWorkspace
    {
        /// <summary>Raised when a smart part becomes the active one.</summary>
        event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        /// <summary>Raised before a smart part closes; it may be cancelled.</summary>
        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>The smart parts shown.</summary>
        ReadOnlyCollection<object> SmartParts { get; }

        /// <summary>The active smart part, or null.</summary>
        object ActiveSmartPart { get; }

        /// <summary>Shows and activates the smart part.</summary>
        void Show(object smartPart);

        /// <summary>Shows the smart part as the information says, and activates it.</summary>
        void Show(object smartPart, ISmartPartInfo smartPartInfo);

        /// <summary>Hides the smart part.</summary>
        void Hide(object smartPart);

        /// <summary>Closes the smart part unless a SmartPartClosing handler cancels.</summary>
        void Close(object smartPart);

        /// <summary>Activates a shown smart part.</summary>
        void Activate(object smartPart);

        /// <summary>Applies new information to a shown smart part.</summary>
        void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo);
    }

    /// <summary>The callbacks a <see cref="WorkspaceComposer{TSmartPart, TSmartPartInfo}"/> makes into its workspace.</summary>
    public interface IComposableWorkspace<TSmartPart, TSmartPartInfo> : IWorkspace where TSmartPartInfo : ISmartPartInfo, new()
    {
        /// <summary>Brings the smart part to the front.</summary>
        void OnActivate(TSmartPart smartPart);

        /// <summary>Applies the information to the shown smart part.</summary>
        void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        /// <summary>Puts the smart part on screen.</summary>
        void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        /// <summary>Takes the smart part off screen.</summary>
        void OnHide(TSmartPart smartPart);

        /// <summary>Removes the smart part.</summary>
        void OnClose(TSmartPart smartPart);

        /// <summary>Raises SmartPartActivated.</summary>
        void RaiseSmartPartActivated(WorkspaceEventArgs e);

        /// <summary>Raises SmartPartClosing.</summary>
        void RaiseSmartPartClosing(WorkspaceCancelEventArgs e);

        /// <summary>Turns any smart part information into the workspace's own kind.</summary>
        TSmartPartInfo ConvertFrom(ISmartPartInfo source);
    }

    /// <summary>
    /// Keeps the list of smart parts and the active one for a workspace and drives its callbacks, so a
    /// control-based workspace gets the <see cref="IWorkspace"/> behaviour.
    /// </summary>
    public class WorkspaceComposer<TSmartPart, TSmartPartInfo> where TSmartPartInfo : ISmartPartInfo, new()
    {
        private readonly IComposableWorkspace<TSmartPart, TSmartPartInfo> m_Workspace;
        private readonly List<TSmartPart> m_SmartParts = new List<TSmartPart>();
        private object m_Active;

        /// <summary>Creates the composer for the workspace.</summary>
        public WorkspaceComposer(IComposableWorkspace<TSmartPart, TSmartPartInfo> workspace)
        {
            m_Workspace = workspace;
        }

        /// <summary>The WorkItem the workspace was built into.</summary>
        public WorkItem WorkItem { get; set; }

        internal List<TSmartPart> InnerSmartParts
        {
            get { return m_SmartParts; }
        }

        /// <summary>The smart parts shown.</summary>
        public ReadOnlyCollection<object> SmartParts
        {
            get { return new ReadOnlyCollection<object>(m_SmartParts.ConvertAll(p => (object)p)); }
        }

        /// <summary>The active smart part, or null.</summary>
        public object ActiveSmartPart
        {
            get { return m_Active; }
        }

        /// <summary>Shows and activates the smart part with new default information.</summary>
        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        /// <summary>Shows (or, when shown, updates) and activates the smart part.</summary>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            TSmartPart part = Typed(smartPart);
            TSmartPartInfo info = m_Workspace.ConvertFrom(smartPartInfo);
            if (!m_SmartParts.Contains(part))
            {
                m_SmartParts.Add(part);
                m_Workspace.OnShow(part, info);
            }
            else if (smartPartInfo != null)
            {
                m_Workspace.OnApplySmartPartInfo(part, info);
            }
            // A modal window may already have closed its smart part when OnShow returns.
            if (m_SmartParts.Contains(part))
                Activate(smartPart);
        }

        /// <summary>Hides the smart part; it is no longer the active one.</summary>
        public void Hide(object smartPart)
        {
            TSmartPart part = Shown(smartPart);
            m_Workspace.OnHide(part);
            if (m_Active == smartPart)
                m_Active = null;
        }

        /// <summary>Asks the SmartPartClosing handlers, then closes the smart part unless cancelled.</summary>
        public void Close(object smartPart)
        {
            TSmartPart part = Shown(smartPart);
            WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
            m_Workspace.RaiseSmartPartClosing(e);
            if (!e.Cancel)
                ForceClose(part);
        }

        /// <summary>Closes the smart part without asking.</summary>
        public void ForceClose(TSmartPart smartPart)
        {
            if (!m_SmartParts.Contains(smartPart))
                return;
            m_Workspace.OnClose(smartPart);
            m_SmartParts.Remove(smartPart);
            if (Equals(m_Active, smartPart))
                m_Active = null;
        }

        /// <summary>Brings the smart part to the front, makes it active and raises SmartPartActivated.</summary>
        public void Activate(object smartPart)
        {
            TSmartPart part = Shown(smartPart);
            m_Workspace.OnActivate(part);
            m_Active = smartPart;
            m_Workspace.RaiseSmartPartActivated(new WorkspaceEventArgs(smartPart));
        }

        /// <summary>Applies new information to a shown smart part.</summary>
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            m_Workspace.OnApplySmartPartInfo(Shown(smartPart), m_Workspace.ConvertFrom(smartPartInfo));
        }

        /// <summary>Records the active smart part without bringing it forward.</summary>
        public void SetActiveSmartPart(object smartPart)
        {
            m_Active = smartPart;
        }

        private static TSmartPart Typed(object smartPart)
        {
            if (smartPart == null)
                throw new ArgumentNullException("smartPart");
            if (!(smartPart is TSmartPart))
                throw new ArgumentException("The workspace shows only " + typeof(TSmartPart) + " smart parts.", "smartPart");
            return (TSmartPart)smartPart;
        }

        private TSmartPart Shown(object smartPart)
        {
            TSmartPart part = Typed(smartPart);
            if (!m_SmartParts.Contains(part))
                throw new ArgumentException("The smart part is not shown in this workspace.", "smartPart");
            return part;
        }
    }

    /// <summary>
    /// The base of a workspace that is not a control itself (such as a workspace of windows): the
    /// subclass puts smart parts on screen in the OnShow, OnActivate, OnHide, OnClose and
    /// OnApplySmartPartInfo callbacks.
    /// </summary>
    public abstract class Workspace<TSmartPart, TSmartPartInfo> : IComposableWorkspace<TSmartPart, TSmartPartInfo>
        where TSmartPartInfo : ISmartPartInfo, new()
    {
        private readonly WorkspaceComposer<TSmartPart, TSmartPartInfo> m_Composer;

        /// <summary>Creates the workspace.</summary>
        protected Workspace()
        {
            m_Composer = new WorkspaceComposer<TSmartPart, TSmartPartInfo>(this);
        }

        /// <summary>The smart parts shown, for subclasses that drop one themselves.</summary>
        protected IList<TSmartPart> InnerSmartParts
        {
            get { return m_Composer.InnerSmartParts; }
        }

        /// <inheritdoc/>
        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        /// <inheritdoc/>
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <inheritdoc/>
        public ReadOnlyCollection<object> SmartParts
        {
            get { return m_Composer.SmartParts; }
        }

        /// <inheritdoc/>
        public object ActiveSmartPart
        {
            get { return m_Composer.ActiveSmartPart; }
        }

        /// <inheritdoc/>
        public void Show(object smartPart)
        {
            m_Composer.Show(smartPart);
        }

        /// <inheritdoc/>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            m_Composer.Show(smartPart, smartPartInfo);
        }

        /// <inheritdoc/>
        public void Hide(object smartPart)
        {
            m_Composer.Hide(smartPart);
        }

        /// <inheritdoc/>
        public void Close(object smartPart)
        {
            m_Composer.Close(smartPart);
        }

        /// <inheritdoc/>
        public void Activate(object smartPart)
        {
            m_Composer.Activate(smartPart);
        }

        /// <inheritdoc/>
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            m_Composer.ApplySmartPartInfo(smartPart, smartPartInfo);
        }

        /// <summary>Closes the smart part without raising SmartPartClosing.</summary>
        protected void CloseInternal(TSmartPart smartPart)
        {
            m_Composer.ForceClose(smartPart);
        }

        /// <summary>Records the active smart part.</summary>
        protected void SetActiveSmartPart(object smartPart)
        {
            m_Composer.SetActiveSmartPart(smartPart);
        }

        /// <summary>Raises SmartPartActivated for the smart part.</summary>
        protected void RaiseSmartPartActivated(object smartPart)
        {
            OnSmartPartActivated(new WorkspaceEventArgs(smartPart));
        }

        /// <summary>Raises SmartPartClosing.</summary>
        protected void RaiseSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            OnSmartPartClosing(e);
        }

        /// <summary>Raises SmartPartActivated.</summary>
        protected virtual void OnSmartPartActivated(WorkspaceEventArgs e)
        {
            if (SmartPartActivated != null)
                SmartPartActivated(this, e);
        }

        /// <summary>Raises SmartPartClosing.</summary>
        protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            if (SmartPartClosing != null)
                SmartPartClosing(this, e);
        }

        /// <summary>Turns any smart part information into the workspace's own kind.</summary>
        protected virtual TSmartPartInfo ConvertFrom(ISmartPartInfo source)
        {
            return SmartPartInfo.ConvertTo<TSmartPartInfo>(source);
        }

        /// <summary>Brings the smart part to the front.</summary>
        protected abstract void OnActivate(TSmartPart smartPart);

        /// <summary>Applies the information to the shown smart part.</summary>
        protected abstract void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        /// <summary>Puts the smart part on screen.</summary>
        protected abstract void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        /// <summary>Takes the smart part off screen.</summary>
        protected abstract void OnHide(TSmartPart smartPart);

        /// <summary>Removes the smart part.</summary>
        protected abstract void OnClose(TSmartPart smartPart);

        void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnActivate(TSmartPart smartPart)
        {
            OnActivate(smartPart);
        }

        void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo)
        {
            OnApplySmartPartInfo(smartPart, smartPartInfo);
        }

        void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo)
        {
            OnShow(smartPart, smartPartInfo);
        }

        void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnHide(TSmartPart smartPart)
        {
            OnHide(smartPart);
        }

        void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnClose(TSmartPart smartPart)
        {
            OnClose(smartPart);
        }

        void IComposableWorkspace<TSmartPart, TSmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e)
        {
            OnSmartPartActivated(e);
        }

        void IComposableWorkspace<TSmartPart, TSmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            OnSmartPartClosing(e);
        }

        TSmartPartInfo IComposableWorkspace<TSmartPart, TSmartPartInfo>.ConvertFrom(ISmartPartInfo source)
        {
            return ConvertFrom(source);
        }
    }
}
