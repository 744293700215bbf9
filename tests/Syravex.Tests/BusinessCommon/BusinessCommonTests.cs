/*
 * Checks the common business types in isolation: the error catalogue read both through its
 * interface and as static fields, the event args wrapper passed to an SDK event handler, the data
 * object collection's ordering and duplicate rules, and the SDK exceptions with their catalogue
 * codes. Each test builds its own objects and shares no state with the others.
 */
using System;
using System.Reflection;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Xunit;

namespace Syravex.Tests.BusinessCommon
{
    public class BusinessCommonTests
    {
        [Fact]
        public void ComErrorCatalogueGivesTheSameCodeAsTheStaticField()
        {
            IClientSDKErrors errors = new ClientSDKErrors();
            // Each error has a code of its own, so a caller can tell them apart.
            var named = new System.Collections.Generic.Dictionary<int, string>();
            // Every property of the interface must have a public static field of the same name on
            // ClientSDKErrors, and the two must give the same value; for example,
            // errors.AccessDenied must equal ClientSDKErrors.AccessDenied.
            foreach (PropertyInfo property in typeof(IClientSDKErrors).GetProperties())
            {
                FieldInfo field = typeof(ClientSDKErrors).GetField(property.Name, BindingFlags.Public | BindingFlags.Static);
                Assert.NotNull(field);
                Assert.Equal((int)field.GetValue(null), (int)property.GetValue(errors));
                string other;
                // The dictionary maps each code to the first property that used it, so a second
                // property with the same code fails here and the message names both.
                Assert.False(named.TryGetValue((int)field.GetValue(null), out other), property.Name + " has the code of " + other);
                named[(int)field.GetValue(null)] = property.Name;
            }
            // Pinning one code to a literal catches a change of value even when the field and the
            // property still agree with each other.
            Assert.Equal(-2081946780, errors.AccessDenied);
        }

        [Fact]
        public void SdkEventReachesHandlerWrappedWithItsData()
        {
            ClientSDKEventArgs received = null;
            ClientSDKEventHandler handler = (sender, e) => received = e;
            var inner = new ConnectionStateChangedEventArgs("cam-7", CameraConnectionStates.Disconnected);

            // The handler is called directly, with no event source in between, and keeps the args
            // it is given.
            handler(this, new ClientSDKEventArgs("site-1", "ICameraManager", "ConnectionStateChanged", "site-1", inner));

            // Reads the args back through their interface: SenderTypeValue is expected to be
            // typeof(string), while args built with the parameterless constructor give null.
            IClientSDKEventArgs com = received;
            Assert.Equal(typeof(string), com.SenderTypeValue);
            Assert.Equal("ConnectionStateChanged", com.EventType);
            var args = (ConnectionStateChangedEventArgs)com.Arguments;
            Assert.Equal("cam-7", args.CameraResourceID);
            Assert.Equal(CameraConnectionStates.Disconnected, args.ConnectionState);
            Assert.Null(new ClientSDKEventArgs().SenderTypeValue);
        }

        [Fact]
        public void DataObjectCollectionKeepsOrderAndHoldsEachObjectOnce()
        {
            object a = new object(), b = new object();
            // The input holds a twice and also a null, so the expected count of 2 and the order a,
            // b show that the null is dropped, the repeat is ignored and the first-seen order is
            // kept.
            var collection = new DataObjectCollection(new[] { a, null, b, a });

            Assert.Equal(2, collection.Count);
            Assert.Equal(new[] { a, b }, collection.Values);
            // After a is removed, b moves up to index 0.
            Assert.True(collection.Remove(a));
            Assert.False(collection.Contains(a));
            Assert.Same(b, collection[0]);
        }

        [Fact]
        public void SdkExceptionCarriesItsCatalogueCodeAndObjectName()
        {
            // The object name "Lobby" must appear in the message, and HResult must be the
            // catalogue's ObjectDoesNotExist code.
            ClientSDKException error = new ObjectDoesNotExistException(null, "Lobby");

            Assert.Equal(ClientSDKErrors.ObjectDoesNotExist, error.HResult);
            Assert.Contains("Lobby", error.Message);
            // The parameterless AccessDeniedException, read through IClientSDKException, still
            // carries the catalogue's AccessDenied code.
            Assert.Equal(ClientSDKErrors.AccessDenied, ((IClientSDKException)new AccessDeniedException()).HResult);
        }
    }
}
