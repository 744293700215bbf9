// Stand-in for the site's server: a remoting object that answers many service interfaces at once,
// handing each call to the method of the same name and parameters of a plain handler object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The base of the remoting objects <see cref="Create"/> makes: a class is emitted that
    /// implements the given interfaces, each method of which calls <see cref="Call"/> with its
    /// arguments. A method the handler does not have is refused (the stand-in serves the calls
    /// its callers make, not the whole interfaces).
    /// </summary>
    public abstract class RemoteFacade : MarshalByRefObject
    {
        private static readonly ModuleBuilder s_module = AppDomain.CurrentDomain
            .DefineDynamicAssembly(new AssemblyName("SiteServer.Facades"), AssemblyBuilderAccess.Run).DefineDynamicModule("SiteServer.Facades");
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        private object m_handler;
        private MethodInfo[] m_methods;
        private MethodInfo[] m_targets;

        /// <summary>The object answers for as long as it is published.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>A remoting object implementing <paramref name="_interfaces"/> (and those they extend) over <paramref name="_handler"/>.</summary>
        public static RemoteFacade Create(object _handler, params Type[] _interfaces)
        {
            Type[] all = _interfaces.Concat(_interfaces.SelectMany(i => i.GetInterfaces())).Distinct().ToArray();
            MethodInfo[] methods = all.SelectMany(i => i.GetMethods()).ToArray();
            Type type;
            lock (s_types)
            {
                string key = string.Join("|", all.Select(i => i.AssemblyQualifiedName));
                if (!s_types.TryGetValue(key, out type))
                {
                    s_types[key] = type = Emit(all, methods);
                }
            }
            RemoteFacade facade = (RemoteFacade)Activator.CreateInstance(type);
            facade.m_handler = _handler;
            facade.m_methods = methods;
            facade.m_targets = methods.Select(m => FindTarget(_handler.GetType(), m)).ToArray();
            return facade;
        }

        private static MethodInfo FindTarget(Type _handler, MethodInfo _method)
        {
            Type[] parameters = _method.GetParameters().Select(p => p.ParameterType).ToArray();
            return _handler.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == _method.Name && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameters));
        }

        /// <summary>Runs the call number <paramref name="_index"/> on the handler; the arguments passed by reference come back in the array.</summary>
        protected object Call(int _index, object[] _args)
        {
            MethodInfo target = m_targets[_index];
            if (target == null)
            {
                MethodInfo method = m_methods[_index];
                throw new NotSupportedException("The site stand-in does not serve " + method.DeclaringType.Name + "." + method.Name + ".");
            }
            try
            {
                return target.Invoke(m_handler, _args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static Type Emit(Type[] _interfaces, MethodInfo[] _methods)
        {
            TypeBuilder type = s_module.DefineType("Facade" + s_types.Count, TypeAttributes.Public | TypeAttributes.Sealed, typeof(RemoteFacade), _interfaces);
            MethodInfo call = typeof(RemoteFacade).GetMethod("Call", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int index = 0; index < _methods.Length; index++)
            {
                MethodInfo method = _methods[index];
                ParameterInfo[] parameters = method.GetParameters();
                MethodBuilder builder = type.DefineMethod(method.DeclaringType.FullName + "." + method.Name + "#" + index,
                    MethodAttributes.Private | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual | MethodAttributes.Final,
                    method.ReturnType, parameters.Select(p => p.ParameterType).ToArray());
                ILGenerator il = builder.GetILGenerator();
                LocalBuilder args = il.DeclareLocal(typeof(object[]));
                il.Emit(OpCodes.Ldc_I4, parameters.Length);
                il.Emit(OpCodes.Newarr, typeof(object));
                il.Emit(OpCodes.Stloc, args);
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type parameter = parameters[i].ParameterType;
                    Type value = parameter.IsByRef ? parameter.GetElementType() : parameter;
                    il.Emit(OpCodes.Ldloc, args);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldarg, i + 1);
                    if (parameter.IsByRef)
                    {
                        il.Emit(OpCodes.Ldobj, value);
                    }
                    if (value.IsValueType)
                    {
                        il.Emit(OpCodes.Box, value);
                    }
                    il.Emit(OpCodes.Stelem_Ref);
                }
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldc_I4, index);
                il.Emit(OpCodes.Ldloc, args);
                il.Emit(OpCodes.Call, call);
                LocalBuilder result = null;
                if (method.ReturnType == typeof(void))
                {
                    il.Emit(OpCodes.Pop);
                }
                else
                {
                    result = il.DeclareLocal(method.ReturnType);
                    il.Emit(OpCodes.Unbox_Any, method.ReturnType);
                    il.Emit(OpCodes.Stloc, result);
                }
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type parameter = parameters[i].ParameterType;
                    if (!parameter.IsByRef)
                    {
                        continue;
                    }
                    Type value = parameter.GetElementType();
                    il.Emit(OpCodes.Ldarg, i + 1);
                    il.Emit(OpCodes.Ldloc, args);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldelem_Ref);
                    il.Emit(OpCodes.Unbox_Any, value);
                    il.Emit(OpCodes.Stobj, value);
                }
                if (result != null)
                {
                    il.Emit(OpCodes.Ldloc, result);
                }
                il.Emit(OpCodes.Ret);
                type.DefineMethodOverride(builder, method);
            }
            return type.CreateType();
        }
    }
}
