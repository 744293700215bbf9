/*
 * Builds a list of IP addresses for the machine's Ethernet adapters and appends it to a
 * caller-supplied string. GetEnabledNetworkInterfaces walks every interface and, for the three
 * Ethernet types, hands its properties to GetIPAddresses, which keeps only manually set or
 * DHCP-assigned unicast addresses, each followed by a semicolon.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using System.Net.NetworkInformation;

namespace InstallDotNetHelper
{
    [Guid("133924D3-2DF6-4EB0-B1AC-6D67C564C6F4")] //ComVisible
    [ComVisible(true)]
     public class NetworkHelpersClass : NetworkHelpers
    {
        /// <summary>
        /// Appends to nicIPList without clearing it, and adapter status is not checked. Returns
        /// false only when no interfaces are reported, and true otherwise even if nothing was
        /// appended.
        /// </summary>
        public bool GetEnabledNetworkInterfaces(ref string nicIPList)
        {
           IPGlobalProperties computerProperties = 
                            IPGlobalProperties.GetIPGlobalProperties();

           NetworkInterface[] nics =
                            NetworkInterface.GetAllNetworkInterfaces();
            if (nics == null || nics.Length < 1)
            {
                return false;
            }

            foreach (NetworkInterface adapter in nics)
            {
                IPInterfaceProperties properties =
                                       adapter.GetIPProperties();
                string nicIP = "";
                // Wireless, loopback and all other adapter types contribute an empty string.
                if (adapter.NetworkInterfaceType ==
                    NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType ==
                    NetworkInterfaceType.Ethernet3Megabit ||
                    adapter.NetworkInterfaceType ==
                    NetworkInterfaceType.GigabitEthernet)
                {
                    nicIP = GetIPAddresses(properties);
                }
                nicIPList = nicIPList + nicIP;
            }
            return true;
        }
        static string GetIPAddresses(IPInterfaceProperties adapterProperties)
       {
           string ipLine="";
            UnicastIPAddressInformationCollection uniCast = adapterProperties.UnicastAddresses;
            if (uniCast != null)
            {
                foreach (UnicastIPAddressInformation uni in uniCast)
                {
                    SuffixOrigin origin;
                    try { origin = uni.SuffixOrigin; }
                    // Mono does not report the origin on Linux: an address set on the adapter
                    // counts as configured there, a link-local one as the adapter's own.
                    catch (NotImplementedException) { origin = uni.Address.IsIPv6LinkLocal ? SuffixOrigin.LinkLayerAddress : SuffixOrigin.Manual; }
                    // Link-local, random and well-known origins are skipped, so under Mono a
                    // link-local address is left out as well.
                    if (origin == SuffixOrigin.Manual ||
                        origin == SuffixOrigin.OriginDhcp)
                    {
                        ipLine= ipLine+uni.Address + ";";
                    }

                }
                
            }
            return ipLine;
        }
    }
}
