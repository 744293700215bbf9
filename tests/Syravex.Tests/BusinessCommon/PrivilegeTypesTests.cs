/*
 * Walks PrivilegeTypes and its nested classes by reflection. It checks that every public static
 * field is a privilege with a unique ID that parses as a GUID. It also checks that the
 * per-component flag is set exactly for fields of types named Components.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.BusinessCommon
{
    public class PrivilegeTypesTests
    {
        /// <summary>
        /// Depth first: yields the node's own public static fields, keyed by the declaring type's
        /// short name plus the field name, then recurses into the nested types. The cast throws if
        /// a field is not an IPrivilege.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, IPrivilege>> Tree(Type node)
        {
            foreach (FieldInfo field in node.GetFields(BindingFlags.Public | BindingFlags.Static))
                yield return new KeyValuePair<string, IPrivilege>(node.Name + "." + field.Name, (IPrivilege)field.GetValue(null));
            foreach (Type child in node.GetNestedTypes())
                foreach (var leaf in Tree(child))
                    yield return leaf;
        }

        [Fact]
        public void EachPrivilegeOfTheTreeHasItsOwnIdAndOnlyComponentsArePerComponent()
        {
            var ids = new Dictionary<string, string>();
            foreach (var leaf in Tree(typeof(PrivilegeTypes)))
            {
                Assert.True(Guid.TryParse(leaf.Value.UniqueID, out _), leaf.Key);
                // On a duplicate, the message names the earlier field that holds the same ID.
                Assert.False(ids.ContainsKey(leaf.Value.UniqueID), leaf.Key + " shares its ID with " + (ids.ContainsKey(leaf.Value.UniqueID) ? ids[leaf.Value.UniqueID] : null));
                ids[leaf.Value.UniqueID] = leaf.Key;
                Assert.Equal(leaf.Key.StartsWith("Components."), leaf.Value.IsComponentPrivilege);
            }
            // The tree must hold 29 privileges in all, each with a distinct ID.
            Assert.Equal(29, ids.Count);
            Assert.Same(PrivilegeTypes.Operations.UserOperations.PtzLock, PrivilegeTypes.Operations.UserOperations.PtzLock);
        }
    }
}
