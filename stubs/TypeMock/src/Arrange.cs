// Part of the TypeMock.ArrangeActAssert stand-in (see Isolate.cs): arranging and verifying the
// calls written as lambdas. A lambda is read as an expression tree, not run: its last member call
// names the member, the expression it is called on is evaluated to find the fake, and the
// argument expressions are evaluated only when exact arguments are asked for.
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Remoting;

namespace TypeMock.ArrangeActAssert
{
    /// <summary>
    /// What a faked call does, as the test arranges it.
    /// </summary>
    public interface IReturnValueHandler<T>
    {
        /// <summary>
        /// Applies the arrangement only to calls with the arguments written in the lambda.
        /// </summary>
        IReturnValueHandler<T> WithExactArguments();

        /// <summary>
        /// The call returns <paramref name="value"/>.
        /// </summary>
        void WillReturn(T value);

        /// <summary>
        /// The call throws <paramref name="exception"/>.
        /// </summary>
        void WillThrow(Exception exception);

        /// <summary>
        /// The call runs <paramref name="behavior"/> and returns what it returns.
        /// </summary>
        void DoInstead(Func<MethodCallContext, T> behavior);

        /// <summary>
        /// The call's result enumerates <paramref name="values"/>; when the lambda is the fake
        /// itself, enumerating the fake yields them.
        /// </summary>
        void WillReturnCollectionValuesOf(IEnumerable values);

        /// <summary>
        /// The call returns a recursive fake of its return type.
        /// </summary>
        void ReturnRecursiveFake();
    }

    /// <summary>
    /// The faked call as DoInstead sees it.
    /// </summary>
    public sealed class MethodCallContext
    {
        internal MethodCallContext(object[] parameters)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Gets the arguments of the call.
        /// </summary>
        public object[] Parameters { get; private set; }
    }

    /// <summary>
    /// Thrown when a verification finds the calls made to a fake differ from the expected ones.
    /// </summary>
    [Serializable]
    public class VerifyException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public VerifyException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Checks the calls recorded by fakes.
    /// </summary>
    public sealed class VerifyContext
    {
        internal VerifyContext()
        {
        }

        /// <summary>
        /// Passes when the member was called at least once, whatever the arguments.
        /// </summary>
        /// <exception cref="VerifyException">It was never called.</exception>
        public void WasCalledWithAnyArguments(Expression<Action> call)
        {
            CallTarget target = CallTarget.Parse(call.Body);
            if (target.State.CountCalls(target.Method, null) == 0)
            {
                throw new VerifyException(target.Method.Name + " was expected to be called, but was not.");
            }
        }

        /// <summary>
        /// Passes when the member was called at least once with the arguments in the lambda.
        /// </summary>
        /// <exception cref="VerifyException">No call had those arguments.</exception>
        public void WasCalledWithExactArguments(Expression<Action> call)
        {
            CallTarget target = CallTarget.Parse(call.Body);
            if (target.State.CountCalls(target.Method, target.EvaluateArguments()) == 0)
            {
                throw new VerifyException(target.Method.Name + " was expected to be called with the given arguments, but was not.");
            }
        }

        /// <summary>
        /// Passes when the member was never called.
        /// </summary>
        /// <exception cref="VerifyException">It was called.</exception>
        public void WasNotCalled(Expression<Action> call)
        {
            CallTarget target = CallTarget.Parse(call.Body);
            int count = target.State.CountCalls(target.Method, null);
            if (count != 0)
            {
                throw new VerifyException(target.Method.Name + " was expected not to be called, but was called " + count + " time(s).");
            }
        }
    }

    /// <summary>
    /// A fake's member named by a lambda: the fake's state, the member, and the argument
    /// expressions.
    /// </summary>
    internal sealed class CallTarget
    {
        public FakeState State;
        public MethodInfo Method;
        public Expression[] Arguments;

        /// <summary>
        /// Reads the member call (or property read) at the top of the expression; its target must
        /// evaluate to a fake. Returns null when the expression is no member call.
        /// </summary>
        public static CallTarget TryParse(Expression body)
        {
            while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
            {
                body = ((UnaryExpression)body).Operand;
            }
            Expression instance;
            MethodInfo method;
            Expression[] arguments;
            MethodCallExpression call = body as MethodCallExpression;
            MemberExpression member = body as MemberExpression;
            if (call != null)
            {
                instance = call.Object;
                method = call.Method;
                arguments = call.Arguments.ToArray();
            }
            else if (member != null && member.Member is PropertyInfo)
            {
                instance = member.Expression;
                method = ((PropertyInfo)member.Member).GetGetMethod(true);
                arguments = new Expression[0];
            }
            else
            {
                return null;
            }
            if (instance == null)
            {
                throw ProfilerRequired.For("Faking the static member " + method.DeclaringType + "." + method.Name);
            }
            object target = Evaluate(instance);
            FakeState state = FakeState.Of(target);
            if (state == null)
            {
                throw ProfilerRequired.For(method.Name + " is called on an object that is not a fake made by Isolate.Fake.Instance; faking a live object");
            }
            if (!RemotingServices.IsTransparentProxy(target) && !FakeBuilder.Overridable(method))
            {
                throw ProfilerRequired.For("Faking the non-virtual member " + method.DeclaringType + "." + method.Name);
            }
            return new CallTarget { State = state, Method = method, Arguments = arguments };
        }

        /// <summary>
        /// Like <see cref="TryParse"/>, but the expression must be a member call.
        /// </summary>
        public static CallTarget Parse(Expression body)
        {
            CallTarget target = TryParse(body);
            if (target == null)
            {
                throw new NotSupportedException("The lambda must call a member of a fake: " + body);
            }
            return target;
        }

        /// <summary>
        /// Evaluates the argument expressions.
        /// </summary>
        public object[] EvaluateArguments()
        {
            return Arguments.Select(Evaluate).ToArray();
        }

        public static object Evaluate(Expression expression)
        {
            return Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()();
        }
    }

    /// <summary>
    /// Arranges one lambda's call.
    /// </summary>
    internal sealed class ReturnValueHandler<T> : IReturnValueHandler<T>
    {
        private readonly Expression m_Body;
        private bool m_ExactArguments;

        public ReturnValueHandler(Expression body)
        {
            m_Body = body;
        }

        public IReturnValueHandler<T> WithExactArguments()
        {
            m_ExactArguments = true;
            return this;
        }

        public void WillReturn(T value)
        {
            Arrange(args => value);
        }

        public void WillThrow(Exception exception)
        {
            Arrange(args => { throw exception; });
        }

        public void DoInstead(Func<MethodCallContext, T> behavior)
        {
            Arrange(args => behavior(new MethodCallContext(args)));
        }

        public void ReturnRecursiveFake()
        {
            CallTarget target = CallTarget.Parse(m_Body);
            object fake = FakeBuilder.Create(target.Method.ReturnType);
            Arrange(target, args => fake);
        }

        public void WillReturnCollectionValuesOf(IEnumerable values)
        {
            CallTarget target = CallTarget.TryParse(m_Body);
            if (target == null)
            {
                // The lambda is the fake itself: enumerating it yields the values.
                FakeState state = FakeState.Of(CallTarget.Evaluate(m_Body));
                if (state == null)
                {
                    throw new NotSupportedException("WillReturnCollectionValuesOf needs a fake or a call to a fake's member.");
                }
                state.Arrange("GetEnumerator", method => method.Name == "GetEnumerator", null, (method, args) => Enumerate(values, method.ReturnType));
                return;
            }
            Type returnType = target.Method.ReturnType;
            object result = returnType.IsInstanceOfType(values) ? values : FakeBuilder.Create(returnType);
            if (result != values)
            {
                FakeState.Of(result).Arrange("GetEnumerator", method => method.Name == "GetEnumerator", null, (method, args) => Enumerate(values, method.ReturnType));
            }
            Arrange(target, args => result);
        }

        /// <summary>
        /// Returns an enumerator of the values of the type the enumerating method returns.
        /// </summary>
        private static object Enumerate(IEnumerable values, Type enumeratorType)
        {
            if (enumeratorType.IsGenericType && enumeratorType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerator<>))
            {
                Type item = enumeratorType.GetGenericArguments()[0];
                object typed = typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(item).Invoke(null, new object[] { values });
                return ((IEnumerable)typed).GetEnumerator();
            }
            return values.GetEnumerator();
        }

        private void Arrange(Func<object[], object> behavior)
        {
            Arrange(CallTarget.Parse(m_Body), behavior);
        }

        private void Arrange(CallTarget target, Func<object[], object> behavior)
        {
            MethodInfo arranged = target.Method;
            target.State.Arrange(arranged.GetBaseDefinition(), method => FakeState.SameMethod(method, arranged), m_ExactArguments ? target.EvaluateArguments() : null, (method, args) => behavior(args));
        }
    }
}
