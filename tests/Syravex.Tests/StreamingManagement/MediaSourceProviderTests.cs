/*
 * Checks that MediaSourceProvider works over an ObjectStore file: three sources written through a
 * plain store are read back by the provider and grouped by device. Changing one source's streaming
 * configuration raises a single Modified change. Setting a configuration for an unknown id raises
 * none. RemoveAll raises Removed for all three sources and leaves the file empty when a store
 * loads it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Syravex.CommonFoundation.MediaCommon;
using Syravex.VideoSolutions.Collections.ObjectStore;
using Syravex.Vms.Monitoring.Common;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.Streaming.Management;
using Xunit;

namespace Syravex.Tests.StreamingManagement
{
    /// <summary>
    /// The media source provider over its object store: the sources come back after a restart,
    /// changes are told, and forgetting them empties the store.
    /// </summary>
    public class MediaSourceProviderTests
    {
        private static MediaSource Source(Guid device, out MediaSourceId id)
        {
            // Gives each source a new id and puts both the device and the id's value into its
            // StreamingConfig.
            id = new MediaSourceId(Guid.NewGuid());
            var config = new StreamingConfig("model", device, id.Value, IPAddress.Parse("127.0.0.1"), 80, "user", "pass", ECompression.H264, null);
            return new MediaSource(EMediaSourceUsage.RecordingAndViewing, config, null, null, null, 1);
        }

        [Fact]
        public void StoredSourcesComeBackAreChangedAndForgotten()
        {
            string path = Path.Combine(Path.GetTempPath(), "syravex-mediasources-" + Guid.NewGuid() + ".bin");
            try
            {
                Guid camera = Guid.NewGuid(), other = Guid.NewGuid();
                MediaSourceId first, second, third;
                // The store is disposed before the provider opens the same file, so the provider
                // starts from what was stored, as after a restart.
                using (var store = new ObjectStore<MediaSourceId, MediaSource>(path, TimeSpan.FromMinutes(1)))
                {
                    MediaSource a = Source(camera, out first), b = Source(camera, out second), c = Source(other, out third);
                    store.Set(first, a);
                    store.Set(second, b);
                    store.Set(third, c);
                }

                var changes = new List<DictionaryContentChangedArgs<MediaSourceId, MediaSource>>();
                using (var provider = new MediaSourceProvider(path, TimeSpan.FromMilliseconds(1)))
                {
                    provider.ContentChanged += changes.Add;
                    // Only the two sources of camera come back, not the third (other device). Both
                    // sides are ordered by Guid value, so the comparison does not depend on the
                    // provider's order.
                    Assert.Equal(new[] { first, second }.OrderBy(i => i.Value), provider.GetMediaSourceIdsForDevice(camera).OrderBy(i => i.Value));

                    var newConfig = new StreamingConfig("model2", camera, first.Value, IPAddress.Loopback, 81, "user", "pass", ECompression.Mjpeg, null);
                    provider.SetStreamingConfiguration(first, newConfig);
                    // The id here is unknown. The single-change assertion below shows this call
                    // neither adds a source nor raises a change.
                    provider.SetStreamingConfiguration(new MediaSourceId(Guid.NewGuid()), newConfig);
                    MediaSource changed;
                    Assert.True(provider.TryGetValue(first, out changed));
                    // The provider keeps the given config object itself, not a copy.
                    Assert.Same(newConfig, changed.StreamingConfig);
                    var modified = Assert.Single(changes).Items.Single();
                    Assert.Equal(eOperation.Modified, modified.Operation);
                    Assert.Equal(first, modified.Key);

                    provider.RemoveAll();
                    // The last change from RemoveAll lists a Removed item for each of the three
                    // stored sources.
                    Assert.Equal(3, changes.Last().Items.Count(item => item.Operation == eOperation.Removed));
                    Assert.False(provider.Contains(second));
                }
                // A new store on the same file loads nothing, so RemoveAll also emptied the file.
                using (var store = new ObjectStore<MediaSourceId, MediaSource>(path, TimeSpan.FromMinutes(1)))
                {
                    Assert.Empty(store.Load());
                }
            }
            finally
            {
                // File.Delete does not throw when the file does not exist, so this cleanup also
                // holds when the test fails before the file is written.
                File.Delete(path);
            }
        }
    }
}
