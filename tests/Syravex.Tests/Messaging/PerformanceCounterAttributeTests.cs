/*
 * Reads the remoting counter interface by reflection and checks its category name and its twelve
 * counters. It also checks that each average counter is followed directly by its base counter,
 * named with a " Base" suffix. Properties are sorted by MetadataToken, which follows declaration
 * order, because GetProperties promises no order.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Syravex.VideoSolutions.Diagnostics.Performance;
using Syravex.VideoSolutions.Messaging;
using Xunit;

namespace Syravex.Tests.Messaging
{
    public class PerformanceCounterAttributeTests
    {
        [Fact]
        public void RemotingCountersDescribeACategoryWithBasesAfterTheirAverages()
        {
            var category = typeof(INextivaRemotingPerformanceCounters).GetCustomAttribute<NextivaPerformanceInterfaceAttribute>();
            Assert.Equal("Remoting", category.CategoryName);

            var counters = typeof(INextivaRemotingPerformanceCounters).GetProperties()
                .OrderBy(p => p.MetadataToken)
                .Select(p => new { Property = p, Info = p.GetCustomAttribute<PerformanceCounterInfoAttribute>() })
                .ToArray();
            Assert.Equal(12, counters.Length);

            var calls = counters[0].Info;
            Assert.Null(calls.Name);
            Assert.Equal(PerformanceCounterType.NumberOfItems32, calls.CounterType);
            Assert.Equal("Total number of incoming remoting calls.", calls.Help);

            for (int i = 0; i < counters.Length; i++)
            {
                PerformanceCounterType type = counters[i].Info.CounterType;
                if (type == PerformanceCounterType.AverageCount64 || type == PerformanceCounterType.AverageTimer32)
                {
                    // counters[i + 1] takes the next declared property, so an average counter must
                    // never be the last one declared.
                    Assert.Equal(PerformanceCounterType.AverageBase, counters[i + 1].Info.CounterType);
                    Assert.Equal(counters[i].Info.Name + " Base", counters[i + 1].Info.Name);
                }
            }
        }
    }
}
