/*
 * Checks that a change tracker built over a one-item list, with its second argument true, drops an
 * item from the modified count once it is removed. The removed item is listed among the deleted
 * items instead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
using Xunit;

namespace Syravex.Tests.InfrastructureInterface
{
    public class CollectionChangeTrackerTests
    {
        /// <summary>An item that tells when one of its properties changed.</summary>
        private class Item : IObjectChangeTracker
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public bool TrackChanges { get; set; }
            public bool HasChanges { get { return false; } }
            public RecordState State { get { return default(RecordState); } }
            public void AcceptChanges() { }
            /// <summary>
            /// PropertyChanged is raised with no null check, so Change is only called after the
            /// tracker has attached a handler.
            /// </summary>
            public void Change() { PropertyChanged(this, new PropertyChangedEventArgs("Name")); }
        }

        [Fact]
        public void AnItemModifiedTwiceThenRemovedIsListedOnlyAsDeleted()
        {
            Item item = new Item();
            CollectionChangeTracker<Item> items = new CollectionChangeTracker<Item>(new List<Item> { item }, true);

            item.Change();
            item.Change();
            items.Remove(item);

            // Two changes followed by one removal still give a single deleted entry.
            Assert.Equal(new[] { item }, items.DeletedItems);
            Assert.Equal(0, items.ModifiedCount);
        }
    }
}
