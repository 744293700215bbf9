using System;
using System.Collections.Generic;

using SyravexGeneral = Syravex.VideoSolutions;
using SyravexUI      = Syravex.VideoSolutions.ControlCenter.Shared;
using SyravexBus     = Syravex.VideoSolutions.Business.Services.Common;
using SyravexDev     = Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class DeviceDiscoveryFilter
    {
        public DeviceDiscoveryFilter()
        {
        }

        /// <summary>
        /// Used at StartS creen to build the intial Filter which is set on the device discovery when the discovery 
        /// is initially started. All device must match this filter and no devices should match this and the OTHER filter
        /// </summary>
        public static Dictionary<string, List<string>> BuildNoneAllowedFilters()
        {
            // Every key is present with an empty list; this is what makes the filter allow
            // nothing, in contrast to a key being absent.
            Dictionary<string, List<string>> dictFilters = new Dictionary<string, List<string>>() 
            { 
                {DeviceDiscoveryManager.cKeyDiscoveryState, new List<string>()},
                {DeviceDiscoveryManager.cKeyIpAddress, new List<string>()},
                {DeviceDiscoveryManager.cKeyProvider, new List<string>()},
                {DeviceDiscoveryManager.cKeyProductType, new List<string>()},
                {DeviceDiscoveryManager.cKeyFirmwareVersion, new List<string>()},
                {DeviceDiscoveryManager.cKeyDiscoveryStatus, new List<string>()},
                {DeviceDiscoveryManager.cKeySerialNumber, new List<string>()}
            };

            return dictFilters;
        }

        /// <summary>
        /// Builds the filter that will filter the provided manual IP Address
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static Dictionary<string, List<string>> BuildSingleIpAddressFilter(string ipAddress)
        {
            Dictionary<string, List<string>> dictFilters = null;

            // Only add filter if we have something to filter on.
            if (!String.IsNullOrEmpty(ipAddress))
            {
                List<string> IPAddresseFilterList = new List<string>(1);
                IPAddresseFilterList.Add(ipAddress);

                dictFilters = new Dictionary<string, List<string>>();
                dictFilters.Add(DeviceDiscoveryManager.cKeyIpAddress, IPAddresseFilterList);
            }

            return dictFilters;
        }

        /// <summary>
        /// Builds the filter in which to check the Main filter for (Which is the providers filter)
        /// </summary>
        /// <param name="providerNameList"></param>
        /// <returns></returns>
        public static Dictionary<string, List<string>> BuildProvidersFilter(List<string> providerNameList)
        {
            Dictionary<string, List<string>> dictFilters = null;

            if (providerNameList != null)
            {
                // Only devices in these three discovery states are matched.
                List<string> discoveryStatusList = new List<string>() {SyravexDev.DiscoveryStatusEnum.IPConnected.ToString(),
                                                                       SyravexDev.DiscoveryStatusEnum.Discovered.ToString(),
                                                                       SyravexDev.DiscoveryStatusEnum.DiscoveredFailed.ToString()};
                // Sorts the caller's list in place, so the caller sees the new order too.
                providerNameList.Sort();
                dictFilters = new Dictionary<string, List<string>>();
                dictFilters.Add(DeviceDiscoveryManager.cKeyDiscoveryState, discoveryStatusList);
                dictFilters.Add(DeviceDiscoveryManager.cKeyProvider, providerNameList);
            }

            return dictFilters;
        }

        /// <summary>
        ///  Builds the filter in which to check the OTHER filter for (which is the adaptors filter)
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, List<string>> BuildAdaptorsFilter(List<string> adaptorNameList)
        {
            Dictionary<string, List<string>> dictFilters = null;

            // A null list returns null, while an empty list returns a filter with no adaptor
            // names.
            if (adaptorNameList != null)
            {
                List<string> discoveryStatusList = new List<string>() {SyravexDev.DiscoveryStatusEnum.IPConnected.ToString(),
                                                                       SyravexDev.DiscoveryStatusEnum.Discovered.ToString(),
                                                                       SyravexDev.DiscoveryStatusEnum.DiscoveredFailed.ToString()};
                // Sorts the caller's list in place.
                adaptorNameList.Sort();
                dictFilters = new Dictionary<string, List<string>>();
                dictFilters.Add(DeviceDiscoveryManager.cKeyDiscoveryState, discoveryStatusList);
                dictFilters.Add(DeviceDiscoveryManager.cKeyAdaptor, adaptorNameList);
            }

            return dictFilters;
        }
    }
}
