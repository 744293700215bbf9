// Stand-in for TypeMock.ArrangeActAssert (TypeMock Isolator's Arrange-Act-Assert API), used only
// by the first commit's own MSTest parts (054, 076, 080), written from their calls:
// Isolate.Fake.Instance<T>(), Isolate.WhenCalled(() => fake.Member(...)) with WillReturn,
// WillThrow, DoInstead, WillReturnCollectionValuesOf, ReturnRecursiveFake and
// WithExactArguments, Isolate.Verify.WasCalledWithAnyArguments / WasCalledWithExactArguments /
// WasNotCalled, Isolate.Swap.NextInstance<T>() and Isolate.Fake.StaticMethods, and [Isolated].
// Isolator rewrites code through the CLR profiler; this stand-in has no profiler, so it fakes
// what a proxy can reach: interfaces and MarshalByRefObject classes (through a RealProxy) and the
// virtual members of other unsealed classes (through a subclass made with Reflection.Emit and
// created without running a constructor). A fake's members that nothing arranged return
// recursive fakes (a fake of the member's type, the same one on every call), empty strings and
// arrays, or the type's default value. Static methods, non-virtual members, live objects and
// swapping the next "new" cannot be reached without the profiler: arranging or swapping those
// ends the test as inconclusive (MSTest's "not run"), with the reason (see ProfilerRequired.cs).
using System;
using System.Linq.Expressions;

namespace TypeMock.ArrangeActAssert
{
    /// <summary>
    /// Marks a test (or a test class) whose fakes belong to that test alone. This stand-in keeps
    /// every arrangement on its fake object, so there is nothing global to undo afterwards.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class IsolatedAttribute : Attribute
    {
    }

    /// <summary>
    /// Entry point of the Arrange-Act-Assert API.
    /// </summary>
    public static class Isolate
    {
        private static readonly FakeFactory s_Fake = new FakeFactory();
        private static readonly SwapFactory s_Swap = new SwapFactory();
        private static readonly VerifyContext s_Verify = new VerifyContext();

        /// <summary>
        /// Gets the factory of fakes.
        /// </summary>
        public static FakeFactory Fake
        {
            get { return s_Fake; }
        }

        /// <summary>
        /// Gets the swapping of future instances.
        /// </summary>
        public static SwapFactory Swap
        {
            get { return s_Swap; }
        }

        /// <summary>
        /// Gets the verification of calls made to fakes.
        /// </summary>
        public static VerifyContext Verify
        {
            get { return s_Verify; }
        }

        /// <summary>
        /// Starts arranging what a call to a fake's member does. By default the arrangement
        /// applies whatever the arguments; <see cref="IReturnValueHandler{T}.WithExactArguments"/>
        /// narrows it to the arguments written in the lambda.
        /// </summary>
        /// <param name="call">A call to a member of a fake (or a chain ending in one), or the fake itself.</param>
        public static IReturnValueHandler<T> WhenCalled<T>(Expression<Func<T>> call)
        {
            return new ReturnValueHandler<T>(call.Body);
        }
    }

    /// <summary>
    /// Makes fakes.
    /// </summary>
    public sealed class FakeFactory
    {
        internal FakeFactory()
        {
        }

        /// <summary>
        /// Makes a fake of <typeparamref name="T"/> whose members return recursive fakes until
        /// arranged otherwise.
        /// </summary>
        /// <exception cref="Microsoft.VisualStudio.TestTools.UnitTesting.AssertInconclusiveException"><typeparamref name="T"/> cannot be proxied (a sealed class or a value type).</exception>
        public T Instance<T>()
        {
            return (T)FakeBuilder.Create(typeof(T));
        }

        /// <summary>
        /// Isolator fakes every static method of the type; that needs the profiler.
        /// </summary>
        /// <exception cref="Microsoft.VisualStudio.TestTools.UnitTesting.AssertInconclusiveException">Always.</exception>
        public void StaticMethods(Type type)
        {
            throw ProfilerRequired.For("Faking the static methods of " + type);
        }
    }

    /// <summary>
    /// Swaps the next instance of a type that the code under test creates.
    /// </summary>
    public sealed class SwapFactory
    {
        internal SwapFactory()
        {
        }

        /// <summary>
        /// Names the type whose next instance is to be swapped.
        /// </summary>
        public InstanceSwapper<T> NextInstance<T>()
        {
            return new InstanceSwapper<T>();
        }
    }

    /// <summary>
    /// Swaps the next instance of <typeparamref name="T"/>; catching a constructor call needs the
    /// profiler, so both forms refuse.
    /// </summary>
    public sealed class InstanceSwapper<T>
    {
        internal InstanceSwapper()
        {
        }

        /// <summary>
        /// Would make the next new <typeparamref name="T"/> be the given fake.
        /// </summary>
        /// <exception cref="Microsoft.VisualStudio.TestTools.UnitTesting.AssertInconclusiveException">Always.</exception>
        public void With(T fake)
        {
            throw Refuse();
        }

        /// <summary>
        /// Would make the next new <typeparamref name="T"/> be a recursive fake.
        /// </summary>
        /// <exception cref="Microsoft.VisualStudio.TestTools.UnitTesting.AssertInconclusiveException">Always.</exception>
        public void WithRecursiveFake()
        {
            throw Refuse();
        }

        private static Exception Refuse()
        {
            return ProfilerRequired.For("Swapping the next instance of " + typeof(T));
        }
    }
}
