// Stand-in for the Composite UI Application Block's application start, written from the callers in the parts.
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Starts a Composite UI application: <see cref="Run"/> creates the root WorkItem, registers the
    /// module loader, the module catalog reader and the adapter services, calls
    /// <see cref="AddServices"/>, <see cref="OnRootWorkItemInitialized"/>, loads the catalog's
    /// modules, runs the root WorkItem and calls <see cref="Start"/>; the root WorkItem is terminated
    /// when Start returns.
    /// </summary>
    public abstract class CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
    {
        private TWorkItem m_RootWorkItem;

        /// <summary>The root WorkItem, once Run has created it.</summary>
        public TWorkItem RootWorkItem
        {
            get { return m_RootWorkItem; }
        }

        /// <summary>The module catalog file, relative to the application's folder.</summary>
        protected virtual string CatalogFile
        {
            get { return "ProfileCatalog.xml"; }
        }

        /// <summary>Runs the application.</summary>
        public void Run()
        {
            m_RootWorkItem = new TWorkItem();
            m_RootWorkItem.FinishBuildUp();
            m_RootWorkItem.Services.Add<IModuleLoaderService>(new ModuleLoaderService());
            m_RootWorkItem.Services.Add<IModuleEnumerator>(new FileCatalogModuleEnumerator(CatalogFile));
            m_RootWorkItem.Services.Add<ICommandAdapterMapService>(new CommandAdapterMapService());
            m_RootWorkItem.Services.Add<IUIElementAdapterFactoryCatalog>(new UIElementAdapterFactoryCatalog());
            AddServices();
            OnRootWorkItemInitialized();
            IModuleEnumerator catalog = m_RootWorkItem.Services.Get<IModuleEnumerator>(true);
            m_RootWorkItem.Services.Get<IModuleLoaderService>(true).Load(m_RootWorkItem, catalog.EnumerateModules());
            m_RootWorkItem.Run();
            try
            {
                Start();
            }
            finally
            {
                m_RootWorkItem.Terminate();
            }
        }

        /// <summary>Registers the application's own services before the modules load.</summary>
        protected virtual void AddServices()
        {
        }

        /// <summary>Called once the root WorkItem has its services, before the modules load.</summary>
        protected virtual void OnRootWorkItemInitialized()
        {
        }

        /// <summary>Runs the application's main loop.</summary>
        protected abstract void Start();
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>
    /// A Composite UI application with a Windows Forms shell: the shell is built into the root
    /// WorkItem's Items before the modules load, then <see cref="AfterShellCreated"/> runs.
    /// </summary>
    public abstract class WindowsFormsApplication<TWorkItem, TShell> : CabApplication<TWorkItem>
        where TWorkItem : WorkItem, new()
    {
        private TShell m_Shell;

        /// <summary>The shell, once created.</summary>
        public TShell Shell
        {
            get { return m_Shell; }
        }

        /// <summary>Creates the shell.</summary>
        protected override void OnRootWorkItemInitialized()
        {
            base.OnRootWorkItemInitialized();
            m_Shell = RootWorkItem.Items.AddNew<TShell>();
            System.Threading.Thread thread;
            Services.UIThread.Capture(out thread);
            AfterShellCreated();
        }

        /// <summary>Called after the shell is created, before the modules load.</summary>
        protected virtual void AfterShellCreated()
        {
        }
    }

    /// <summary>A Windows Forms application whose shell is a form; Start runs its message loop.</summary>
    public abstract class FormShellApplication<TWorkItem, TShell> : WindowsFormsApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        /// <summary>Runs the shell form's message loop.</summary>
        protected override void Start()
        {
            Application.Run(Shell);
        }
    }
}
