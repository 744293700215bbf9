using System;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>Finds types named in settings and profiles.</summary>
    public static class Reflection
    {
        /// <summary>
        /// The type of that (assembly-qualified) name, loading its assembly when needed; throws
        /// <see cref="TypeLoadException"/> when there is none.
        /// </summary>
        public static Type GetType(string typeName)
        {
            if (typeName == null) throw new ArgumentNullException("typeName");
            Type type = Type.GetType(typeName, false);
            if (type == null)
            {
                // A name without its assembly is looked for in the assemblies already loaded.
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName, false);
                    if (type != null) break;
                }
            }
            if (type == null) throw new TypeLoadException("Type not found: " + typeName);
            return type;
        }
    }
}
