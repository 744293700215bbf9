// Part of the TypeMock.ArrangeActAssert stand-in (see Isolate.cs): what only Isolator's CLR
// profiler can do (static members, non-virtual members, live objects, sealed classes, swapping
// the next "new") is refused with MSTest's inconclusive result, so the test that needs it is
// reported, with the reason, as not run rather than as failed.
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TypeMock.ArrangeActAssert
{
    /// <summary>
    /// Makes the exception that stops a test needing the Isolator profiler.
    /// </summary>
    internal static class ProfilerRequired
    {
        /// <summary>
        /// The inconclusive result for <paramref name="what"/>, which needs the profiler.
        /// </summary>
        public static AssertInconclusiveException For(string what)
        {
            return new AssertInconclusiveException(what + " needs the Isolator profiler, which this stand-in does not have.");
        }
    }
}
