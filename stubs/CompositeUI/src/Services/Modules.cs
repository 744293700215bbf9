// Stand-in for the Composite UI Application Block's module loading, written from the callers in the parts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// The entry of a module assembly: the loader builds it into the root WorkItem (constructor and
    /// property injection, event subscriptions) and calls AddServices, then Load.
    /// </summary>
    public abstract class ModuleInit
    {
        /// <summary>Registers the module's services.</summary>
        public virtual void AddServices()
        {
        }

        /// <summary>Starts the module.</summary>
        public virtual void Load()
        {
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Services
{
    /// <summary>Names a module assembly to load.</summary>
    public interface IModuleInfo
    {
        /// <summary>The assembly file, relative to the application's folder or absolute.</summary>
        string AssemblyFile { get; }
    }

    /// <summary>A module assembly to load.</summary>
    public class ModuleInfo : IModuleInfo
    {
        /// <summary>Names the assembly file.</summary>
        public ModuleInfo(string assemblyFile)
        {
            Guard.ArgumentNotNull(assemblyFile, "assemblyFile");
            AssemblyFile = assemblyFile;
        }

        /// <inheritdoc/>
        public string AssemblyFile { get; private set; }
    }

    /// <summary>Lists the modules to load.</summary>
    public interface IModuleEnumerator
    {
        /// <summary>The modules, in load order.</summary>
        IModuleInfo[] EnumerateModules();
    }

    /// <summary>
    /// Reads the module catalog file: every ModuleInfo element's AssemblyFile attribute, in document
    /// order (for example &lt;SolutionProfile&gt;&lt;Modules&gt;&lt;ModuleInfo AssemblyFile="X.dll"/&gt;...).
    /// </summary>
    public class FileCatalogModuleEnumerator : IModuleEnumerator
    {
        private readonly string m_CatalogFilePath;

        /// <summary>Uses the catalog file, relative to the application's folder or absolute.</summary>
        public FileCatalogModuleEnumerator(string catalogFilePath)
        {
            Guard.ArgumentNotNull(catalogFilePath, "catalogFilePath");
            m_CatalogFilePath = catalogFilePath;
        }

        /// <inheritdoc/>
        public IModuleInfo[] EnumerateModules()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_CatalogFilePath);
            XmlDocument document = new XmlDocument();
            document.Load(path);
            List<IModuleInfo> modules = new List<IModuleInfo>();
            foreach (XmlNode node in document.SelectNodes("//*[local-name()='ModuleInfo']"))
            {
                XmlAttribute file = node.Attributes["AssemblyFile"];
                if (file != null && file.Value.Length > 0)
                    modules.Add(new ModuleInfo(file.Value));
            }
            return modules.ToArray();
        }
    }

    /// <summary>A module found in a loaded assembly.</summary>
    public class LoadedModuleInfo
    {
        /// <summary>Describes the module.</summary>
        public LoadedModuleInfo(Assembly assembly, Type moduleType)
        {
            Assembly = assembly;
            ModuleType = moduleType;
        }

        /// <summary>The module's assembly.</summary>
        public Assembly Assembly { get; private set; }

        /// <summary>The <see cref="ModuleInit"/> type.</summary>
        public Type ModuleType { get; private set; }
    }

    /// <summary>Loads module assemblies and starts their <see cref="ModuleInit"/>s in a WorkItem.</summary>
    public interface IModuleLoaderService
    {
        /// <summary>The modules found so far, including those still to be started in a load under way.</summary>
        IList<LoadedModuleInfo> LoadedModules { get; }

        /// <summary>Raised after each module's Load returned.</summary>
        event EventHandler<DataEventArgs<LoadedModuleInfo>> ModuleLoaded;

        /// <summary>Loads the assemblies and starts their modules in the WorkItem, in order.</summary>
        void Load(WorkItem workItem, params IModuleInfo[] modules);
    }

    /// <summary>
    /// The module loader. Each module is built into the WorkItem's Items (so it lives as long as the
    /// WorkItem), then AddServices and Load run. A module that throws is traced and the others go on.
    /// </summary>
    public class ModuleLoaderService : IModuleLoaderService
    {
        private readonly List<LoadedModuleInfo> m_Loaded = new List<LoadedModuleInfo>();

        /// <inheritdoc/>
        public IList<LoadedModuleInfo> LoadedModules
        {
            get { return new ReadOnlyCollection<LoadedModuleInfo>(m_Loaded); }
        }

        /// <inheritdoc/>
        public event EventHandler<DataEventArgs<LoadedModuleInfo>> ModuleLoaded;

        /// <inheritdoc/>
        public void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            Guard.ArgumentNotNull(modules, "modules");
            List<Assembly> assemblies = new List<Assembly>();
            foreach (IModuleInfo module in modules)
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile);
                try
                {
                    assemblies.Add(Assembly.LoadFrom(path));
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Module assembly {0} failed to load: {1}", module.AssemblyFile, ex);
                }
            }
            Load(workItem, assemblies.ToArray());
        }

        private void Load(WorkItem workItem, Assembly[] assemblies)
        {
            Guard.ArgumentNotNull(workItem, "workItem");
            Guard.ArgumentNotNull(assemblies, "assemblies");
            List<LoadedModuleInfo> found = new List<LoadedModuleInfo>();
            foreach (Assembly assembly in assemblies)
                foreach (Type type in ModuleTypes(assembly))
                    found.Add(new LoadedModuleInfo(assembly, type));
            m_Loaded.AddRange(found);
            foreach (LoadedModuleInfo info in found)
            {
                try
                {
                    ModuleInit module = (ModuleInit)workItem.Items.AddNew(info.ModuleType);
                    module.AddServices();
                    module.Load();
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Module {0} failed to load: {1}", info.ModuleType, ex);
                    continue;
                }
                if (ModuleLoaded != null)
                    ModuleLoaded(this, new DataEventArgs<LoadedModuleInfo>(info));
            }
        }

        private static IEnumerable<Type> ModuleTypes(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                Trace.TraceError("Module assembly {0} has types that failed to load: {1}", assembly, ex.LoaderExceptions[0]);
                types = Array.FindAll(ex.Types, t => t != null);
            }
            foreach (Type type in types)
            {
                bool isModule;
                try
                {
                    isModule = typeof(ModuleInit).IsAssignableFrom(type) && !type.IsAbstract && type.IsClass;
                }
                catch (TypeLoadException ex)
                {
                    // A type whose fields need an assembly this runtime lacks (WPF under Mono) is no module.
                    Trace.TraceError("Type {0} of module assembly {1} failed to load: {2}", type, assembly, ex.Message);
                    continue;
                }
                if (isModule)
                    yield return type;
            }
        }
    }
}
