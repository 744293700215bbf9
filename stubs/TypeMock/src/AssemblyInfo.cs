// Part of the TypeMock.ArrangeActAssert stand-in (see Isolate.cs): the fake subclasses emitted at
// run time call back into this assembly's internal dispatcher.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("TypeMock.ArrangeActAssert.Fakes")]
