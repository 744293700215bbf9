using System;
using System.Reflection;

namespace Syravex.VideoSolutions
{
    /// <summary>Commands sent to a service by name.</summary>
    public static class ServiceCommands
    {
        /// <summary>
        /// Runs the command "Interface.Method" (or "Method") of the service: the public method of
        /// that name, declared by the interface of that name when one is given, with the given
        /// arguments (null for none). Throws MissingMethodException when the service has no such
        /// command.
        /// </summary>
        public static object Invoke(this IService service, string command, object[] arguments)
        {
            if (service == null) throw new ArgumentNullException("service");
            if (command == null) throw new ArgumentNullException("command");
            int dot = command.LastIndexOf('.');
            string methodName = command.Substring(dot + 1);
            Type declaring = service.GetType();
            if (dot > 0)
            {
                declaring = service.GetType().GetInterface(command.Substring(0, dot));
                if (declaring == null) throw new MissingMethodException(service.GetType().Name, command);
            }
            int count = arguments == null ? 0 : arguments.Length;
            foreach (MethodInfo method in declaring.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.Name == methodName && method.GetParameters().Length == count)
                    return method.Invoke(service, arguments);
            }
            throw new MissingMethodException(service.GetType().Name, command);
        }
    }
}
