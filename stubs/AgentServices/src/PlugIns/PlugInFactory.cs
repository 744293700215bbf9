// Stand-in for the agent's plug-in factory (the agent host's library, not rebuilt): finds the
// plug-ins among the assemblies beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.VideoSolutions.Services.PlugIns
{
    /// <summary>
    /// A plug-in found by the factory: its identification.
    /// </summary>
    [Serializable]
    public class PlugInInfo
    {
        /// <summary>The plug-in's ID, type and name.</summary>
        public NextivaPlugInAttribute PlugInAtt { get; set; }

        /// <summary>The class that implements it.</summary>
        public Type PlugInType { get; set; }
    }

    /// <summary>
    /// The plug-ins (classes implementing <see cref="IPlugIn"/> with a public parameterless
    /// constructor) of the assemblies in the program's folder, by the plug-in type they declare.
    /// </summary>
    public sealed class PlugInFactory
    {
        private static readonly PlugInFactory s_instance = new PlugInFactory();
        private List<PlugInInfo> m_plugIns;

        private PlugInFactory()
        {
        }

        /// <summary>The agent's plug-in factory.</summary>
        public static PlugInFactory GetPlugInFactory()
        {
            return s_instance;
        }

        /// <summary>
        /// The plug-ins of type <paramref name="plugInType"/> (a <see cref="PlugInInfo"/> for each
        /// plug-in ID).
        /// </summary>
        public IDictionary GetPlugIns(string plugInType)
        {
            Hashtable plugIns = new Hashtable();
            foreach (PlugInInfo info in Find())
            {
                if (string.Equals(info.PlugInAtt.Type, plugInType, StringComparison.OrdinalIgnoreCase))
                {
                    plugIns[info.PlugInAtt.Id] = info;
                }
            }
            return plugIns;
        }

        /// <summary>
        /// A new instance of the plug-in <paramref name="plugInId"/> of type
        /// <paramref name="plugInType"/>; null when there is none.
        /// </summary>
        public object CreateInstance(string plugInType, string plugInId)
        {
            PlugInInfo info = (PlugInInfo)GetPlugIns(plugInType)[plugInId];
            return info == null ? null : Activator.CreateInstance(info.PlugInType);
        }

        private List<PlugInInfo> Find()
        {
            lock (this)
            {
                if (m_plugIns == null)
                {
                    m_plugIns = new List<PlugInInfo>();
                    foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                    {
                        foreach (Type type in Types(file))
                        {
                            try
                            {
                                if (type != null && typeof(IPlugIn).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                                {
                                    IPlugIn plugIn = (IPlugIn)Activator.CreateInstance(type);
                                    m_plugIns.Add(new PlugInInfo { PlugInAtt = plugIn.PlugInAtt, PlugInType = type });
                                }
                            }
                            catch (Exception)
                            {
                                // A type that cannot be loaded or made here (one of a WPF view, say) is no plug-in offered.
                            }
                        }
                    }
                }
                return m_plugIns;
            }
        }

        private static Type[] Types(string file)
        {
            try
            {
                return Assembly.LoadFrom(file).GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types;
            }
            catch (Exception)
            {
                return new Type[0];
            }
        }
    }
}
