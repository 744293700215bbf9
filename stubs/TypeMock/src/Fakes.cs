// Part of the TypeMock.ArrangeActAssert stand-in (see Isolate.cs): making fakes and answering
// their calls. Interfaces and MarshalByRefObject classes are faked by a RealProxy; other
// unsealed classes by a subclass, made once per class with Reflection.Emit, whose overrides of
// the overridable members hand each call to the fake's state. Each fake's state records its
// calls and holds its arrangements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;

namespace TypeMock.ArrangeActAssert
{
    /// <summary>
    /// The calls and arrangements of one fake.
    /// </summary>
    internal sealed class FakeState
    {
        private static readonly ConditionalWeakTable<object, FakeState> s_States = new ConditionalWeakTable<object, FakeState>();

        private readonly object m_Lock = new object();
        private readonly List<KeyValuePair<MethodInfo, object[]>> m_Calls = new List<KeyValuePair<MethodInfo, object[]>>();
        private readonly List<Arrangement> m_Arrangements = new List<Arrangement>();
        private readonly Dictionary<MethodInfo, object> m_RecursiveFakes = new Dictionary<MethodInfo, object>();

        /// <summary>
        /// Returns the state of a fake, or null for anything that is not a fake.
        /// </summary>
        public static FakeState Of(object fake)
        {
            if (fake == null)
            {
                return null;
            }
            if (RemotingServices.IsTransparentProxy(fake))
            {
                FakeProxy proxy = RemotingServices.GetRealProxy(fake) as FakeProxy;
                return proxy != null ? proxy.State : null;
            }
            FakeState state;
            return s_States.TryGetValue(fake, out state) ? state : null;
        }

        /// <summary>
        /// Gives a subclass-made fake its state.
        /// </summary>
        public static void Attach(object fake, FakeState state)
        {
            s_States.Add(fake, state);
        }

        /// <summary>
        /// Gets whether two methods are the same member (an override counts as its base method).
        /// </summary>
        public static bool SameMethod(MethodInfo a, MethodInfo b)
        {
            return a == b || a.GetBaseDefinition() == b.GetBaseDefinition();
        }

        /// <summary>
        /// Adds an arrangement for the calls of the member that <paramref name="member"/> names
        /// (with <paramref name="exactArguments"/>, or any when null). Several arrangements for the
        /// same member and arguments answer in turn, the last one answering every later call; an
        /// arrangement with exact arguments comes before one for any arguments.
        /// </summary>
        public void Arrange(object member, Func<MethodInfo, bool> matches, object[] exactArguments, Func<MethodInfo, object[], object> behavior)
        {
            lock (m_Lock)
            {
                m_Arrangements.Add(new Arrangement { Member = member, Matches = matches, ExactArguments = exactArguments, Behavior = behavior });
            }
        }

        /// <summary>
        /// Counts the recorded calls of a method, with the given arguments or (null) any.
        /// </summary>
        public int CountCalls(MethodInfo method, object[] arguments)
        {
            lock (m_Lock)
            {
                return m_Calls.Count(call => SameMethod(call.Key, method) && (arguments == null || SameArguments(call.Value, arguments)));
            }
        }

        /// <summary>
        /// Answers a call made to the fake.
        /// </summary>
        public object Invoke(MethodInfo method, object[] arguments)
        {
            Arrangement arrangement;
            lock (m_Lock)
            {
                m_Calls.Add(new KeyValuePair<MethodInfo, object[]>(method, (object[])arguments.Clone()));
                List<Arrangement> matching = m_Arrangements.Where(a => a.Matches(method) && (a.ExactArguments == null || SameArguments(arguments, a.ExactArguments))).ToList();
                arrangement = matching.FirstOrDefault(a => a.ExactArguments != null) ?? matching.FirstOrDefault();
                if (arrangement != null && matching.Count(a => a.SameKey(arrangement)) > 1)
                {
                    m_Arrangements.Remove(arrangement);
                }
            }
            if (arrangement != null)
            {
                return arrangement.Behavior(method, arguments);
            }
            return DefaultResult(method);
        }

        private object DefaultResult(MethodInfo method)
        {
            Type type = method.ReturnType;
            if (type == typeof(void))
            {
                return null;
            }
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (!FakeBuilder.CanFake(type))
            {
                return null;
            }
            lock (m_Lock)
            {
                object fake;
                if (!m_RecursiveFakes.TryGetValue(method, out fake))
                {
                    fake = FakeBuilder.Create(type);
                    m_RecursiveFakes.Add(method, fake);
                }
                return fake;
            }
        }

        private static bool SameArguments(object[] actual, object[] expected)
        {
            if (actual.Length != expected.Length)
            {
                return false;
            }
            for (int i = 0; i < actual.Length; i++)
            {
                if (!Equals(actual[i], expected[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private sealed class Arrangement
        {
            public object Member;
            public Func<MethodInfo, bool> Matches;
            public object[] ExactArguments;
            public Func<MethodInfo, object[], object> Behavior;

            public bool SameKey(Arrangement other)
            {
                return Equals(Member, other.Member)
                    && (ExactArguments == null ? other.ExactArguments == null : other.ExactArguments != null && SameArguments(ExactArguments, other.ExactArguments));
            }
        }
    }

    /// <summary>
    /// Fakes an interface or a MarshalByRefObject class: every call through the transparent proxy
    /// reaches <see cref="Invoke"/>.
    /// </summary>
    internal sealed class FakeProxy : RealProxy
    {
        private readonly FakeState m_State = new FakeState();
        private readonly Type m_Type;

        public FakeProxy(Type type)
            : base(type)
        {
            m_Type = type;
        }

        public FakeState State
        {
            get { return m_State; }
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            MethodInfo method = (MethodInfo)call.MethodBase;
            try
            {
                object result;
                if (method.DeclaringType == typeof(object))
                {
                    result = InvokeObjectMember(method, call.Args);
                }
                else
                {
                    result = m_State.Invoke(method, call.Args);
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        /// <summary>
        /// Equals, GetHashCode and ToString keep their identity meaning on a fake.
        /// </summary>
        private object InvokeObjectMember(MethodInfo method, object[] args)
        {
            object proxy = GetTransparentProxy();
            switch (method.Name)
            {
                case "Equals":
                    return ReferenceEquals(proxy, args[0]);
                case "GetHashCode":
                    return RuntimeHelpers.GetHashCode(this);
                case "ToString":
                    return "Fake of " + m_Type.FullName;
                default:
                    return method.Invoke(this, args);
            }
        }
    }

    /// <summary>
    /// Makes fakes of a type.
    /// </summary>
    internal static class FakeBuilder
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<Type, Type> s_Subclasses = new Dictionary<Type, Type>();
        private static ModuleBuilder s_Module;

        /// <summary>
        /// Gets whether a fake of the type can be made.
        /// </summary>
        public static bool CanFake(Type type)
        {
            return type.IsInterface
                || (type.IsClass && !type.IsSealed && !type.IsArray && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type) && !type.ContainsGenericParameters);
        }

        /// <summary>
        /// Makes a fake of the type.
        /// </summary>
        /// <exception cref="Microsoft.VisualStudio.TestTools.UnitTesting.AssertInconclusiveException">The type cannot be faked without the profiler.</exception>
        public static object Create(Type type)
        {
            if (!CanFake(type))
            {
                throw ProfilerRequired.For("Faking " + type + " (only interfaces and unsealed classes are faked here)");
            }
            if (type.IsInterface || typeof(MarshalByRefObject).IsAssignableFrom(type))
            {
                return new FakeProxy(type).GetTransparentProxy();
            }
            object fake = FormatterServices.GetUninitializedObject(Subclass(type));
            FakeState.Attach(fake, new FakeState());
            return fake;
        }

        /// <summary>
        /// Entry of the emitted overrides: hands the call to the fake's state.
        /// </summary>
        public static object Dispatch(object fake, MethodBase method, object[] arguments)
        {
            return FakeState.Of(fake).Invoke((MethodInfo)method, arguments);
        }

        private static Type Subclass(Type type)
        {
            lock (s_Lock)
            {
                Type subclass;
                if (s_Subclasses.TryGetValue(type, out subclass))
                {
                    return subclass;
                }
                if (s_Module == null)
                {
                    AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("TypeMock.ArrangeActAssert.Fakes"), AssemblyBuilderAccess.Run);
                    s_Module = assembly.DefineDynamicModule("Fakes");
                }
                TypeBuilder builder = s_Module.DefineType("Fakes." + type.FullName + "_Fake" + s_Subclasses.Count, TypeAttributes.Public | TypeAttributes.Class, type);
                // Fakes are made without running a constructor; this empty one only stands in for
                // the default constructor the class may lack.
                builder.DefineConstructor(MethodAttributes.Private, CallingConventions.Standard, Type.EmptyTypes).GetILGenerator().Emit(OpCodes.Ret);
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (Overridable(method))
                    {
                        Override(builder, method);
                    }
                }
                try
                {
                    subclass = builder.CreateType();
                }
                catch (TypeLoadException ex)
                {
                    throw ProfilerRequired.For("Faking " + type + " (" + ex.Message + ")");
                }
                s_Subclasses.Add(type, subclass);
                return subclass;
            }
        }

        /// <summary>
        /// A virtual, non-final member, visible to a subclass in another assembly, not generic, and
        /// not one of System.Object's (so a fake keeps its identity Equals and GetHashCode).
        /// </summary>
        public static bool Overridable(MethodInfo method)
        {
            return method.IsVirtual && !method.IsFinal
                && (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly)
                && !method.IsGenericMethodDefinition
                && method.GetBaseDefinition().DeclaringType != typeof(object)
                && !method.ReturnType.IsByRef;
        }

        private static void Override(TypeBuilder builder, MethodInfo method)
        {
            ParameterInfo[] parameters = method.GetParameters();
            MethodAttributes attributes = (method.Attributes & MethodAttributes.MemberAccessMask) | MethodAttributes.Virtual | MethodAttributes.HideBySig;
            if (method.IsFamilyOrAssembly)
            {
                attributes = (attributes & ~MethodAttributes.MemberAccessMask) | MethodAttributes.Family;
            }
            MethodBuilder over = builder.DefineMethod(method.Name, attributes, method.ReturnType, parameters.Select(p => p.ParameterType).ToArray());
            ILGenerator il = over.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldtoken, method);
            il.Emit(OpCodes.Ldtoken, method.DeclaringType);
            il.Emit(OpCodes.Call, typeof(MethodBase).GetMethod("GetMethodFromHandle", new[] { typeof(RuntimeMethodHandle), typeof(RuntimeTypeHandle) }));
            il.Emit(OpCodes.Ldc_I4, parameters.Length);
            il.Emit(OpCodes.Newarr, typeof(object));
            for (int i = 0; i < parameters.Length; i++)
            {
                Type parameterType = parameters[i].ParameterType;
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldarg, i + 1);
                if (parameterType.IsByRef)
                {
                    parameterType = parameterType.GetElementType();
                    il.Emit(OpCodes.Ldobj, parameterType);
                }
                if (parameterType.IsValueType)
                {
                    il.Emit(OpCodes.Box, parameterType);
                }
                il.Emit(OpCodes.Stelem_Ref);
            }
            il.Emit(OpCodes.Call, typeof(FakeBuilder).GetMethod("Dispatch"));
            if (method.ReturnType == typeof(void))
            {
                il.Emit(OpCodes.Pop);
            }
            else
            {
                il.Emit(OpCodes.Unbox_Any, method.ReturnType);
            }
            il.Emit(OpCodes.Ret);
            builder.DefineMethodOverride(over, method);
        }
    }
}
