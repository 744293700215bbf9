namespace Syravex.VideoSolutions.Business.Client
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Reflection;

    using Syravex.VideoSolutions.Business.Common;
    using Syravex.VideoSolutions.Business.Client.Managers;

    /// <summary>
    /// Maps COM GUIDs to the creatable types in this assembly and passes lifecycle calls to
    /// managers built on ManagerSkeleton.
    /// </summary>
    internal sealed class ObjectProvider : IObjectProvider
    {
        // An hashtable of all creatable objects in this assembly.
        private static Hashtable creatableObjects = InitializeCreatableObjects();

        // Private constructor, so no-one can instantiate this object.
        private ObjectProvider()
        {
            return;
        }

        /// <summary>
        /// Gets the Object Provider
        /// </summary>
        /// <returns>IObjectProvider</returns>
        public static IObjectProvider GetProvider()
        {
            // Each call returns a new instance, but all instances share the one static table.
            return new ObjectProvider();
        }

        /// <summary>
        /// Gets the objects.
        /// </summary>
        /// <returns>Hashtable</returns>
        public Hashtable GetObjects()
        {
            // Returns the shared table itself rather than a copy, so a change made by any caller
            // is seen by every other provider.
            return creatableObjects;
        }

        /// <summary>
        /// Sets the site.
        /// </summary>
        /// <param name="_manager">The _manager.</param>
        /// <param name="_site">The _site.</param>
        public void SetSite(IManager _manager, NextivaSite _site)
        {
            // Managers that are not ManagerSkeleton, including null, are ignored without any
            // error. The same rule applies to Login, Logout and Initialize below.
            if (_manager is ManagerSkeleton)
            {
                ((ManagerSkeleton)_manager).NextivaSite = _site;
            }
        }

        /// <summary>
        /// Logins the specified _manager.
        /// </summary>
        /// <param name="_manager">The _manager.</param>
        public void Login(IManager _manager)
        {
            // Has no effect unless the manager is a ManagerSkeleton; no exception tells the caller
            // that nothing happened.
            if (_manager is ManagerSkeleton)
            {
                ((ManagerSkeleton)_manager).Login();
            }
        }

        /// <summary>
        /// Logouts the specified _manager.
        /// </summary>
        /// <param name="_manager">The _manager.</param>
        public void Logout(IManager _manager)
        {
            if (_manager is ManagerSkeleton)
            {
                ((ManagerSkeleton)_manager).Logout();
            }
        }

        /// <summary>
        /// Initializes the specified _manager.
        /// </summary>
        /// <param name="_manager">The _manager.</param>
        public void Initialize(IManager _manager)
        {
            if (_manager is ManagerSkeleton)
            {
                ((ManagerSkeleton)_manager).Initialize();
            }
        }

        // A helper function to initialize the creatable object hashtable.
        private static Hashtable InitializeCreatableObjects()
        {
            // The synchronized wrapper allows several threads to read the shared table while one
            // thread writes to it.
            Hashtable result = Hashtable.Synchronized(new Hashtable());
            Assembly thisAssem = Assembly.GetExecutingAssembly();
            AddCreatableObjects(result, thisAssem);
            // The SDK's extensions (such as the administration SDK) mark their managers the same
            // way in their own assemblies: those loaded now and those loaded later are added.
            AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => AddExtensionObjects(result, e.LoadedAssembly);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AddExtensionObjects(result, assembly);
            }
            return result;
        }

        // Adds the creatable objects of an assembly that references this one.
        private static void AddExtensionObjects(Hashtable result, Assembly assembly)
        {
            string thisName = typeof(ObjectProvider).Assembly.GetName().Name;
            if (assembly == typeof(ObjectProvider).Assembly || assembly.IsDynamic
                || !Array.Exists(assembly.GetReferencedAssemblies(), a => a.Name == thisName))
            {
                return;
            }
            try
            {
                AddCreatableObjects(result, assembly);
            }
            catch (ReflectionTypeLoadException)
            {
                // An assembly whose types cannot all load offers no manager.
            }
        }

        // Adds the types of an assembly marked SDKCreatable, under their GUID.
        private static void AddCreatableObjects(Hashtable result, Assembly thisAssem)
        {
            // GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
            // load, and that failure would stop the table from being built.
            foreach (Type type in thisAssem.GetTypes())
            {
                // Passing false means only attributes declared directly on the type count, not
                // ones inherited from a base class.
                if (type.IsDefined(typeof(SDKCreatableAttribute), false))
                {
                    //
                    // Get the GuidAttribute to get the guid of the current type.
                    // The .NET framework will take care of mapping the guid to the current type.
                    //
                    object[] attributes = type.GetCustomAttributes(typeof(GuidAttribute), false);
                    // A type with SDKCreatable but no GuidAttribute is skipped without any error,
                    // so it never becomes creatable.
                    if (attributes.Length == 1)
                    {
                        GuidAttribute guidAttrib = (GuidAttribute)attributes[0];
                        // A malformed GUID string throws FormatException here, and that exception
                        // stops the static table from being built.
                        Guid guid = new Guid(guidAttrib.Value);
                        // Assigning through the indexer means that if two types share a GUID, the
                        // type visited later replaces the earlier one without any exception.
                        result[guid] = type;
                    }
                }
            }
        }


    }
}
