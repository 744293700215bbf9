using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Syravex.VideoSolutions.Helpers.Networking
{
    /// <summary>
    /// Questions about this machine's IPv4 addresses: which are local, which one the system would
    /// send from to reach an address, and which share a subnet.
    /// </summary>
    public static class IPHelper
    {
        /// <summary>The IPv4 addresses of this machine's network interfaces that are up (loopback excluded).</summary>
        public static List<IPAddress> GetLocalIpAddresses()
        {
            List<IPAddress> result = new List<IPAddress>();
            foreach (UnicastIPAddressInformation info in GetLocalUnicastAddresses())
                if (!IPAddress.IsLoopback(info.Address)) result.Add(info.Address);
            return result;
        }

        /// <summary>
        /// The local address the system sends from to reach <paramref name="remote"/> (the address
        /// itself when it is local, loopback for loopback).
        /// </summary>
        public static IPAddress FindBestNIC(IPAddress remote)
        {
            if (remote == null) throw new ArgumentNullException("remote");
            using (Socket socket = new Socket(remote.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                // A datagram "connect" sends nothing: it only picks the route and source address.
                socket.Connect(new IPEndPoint(remote, 9));
                return ((IPEndPoint)socket.LocalEndPoint).Address;
            }
        }

        /// <summary><see cref="FindBestNIC(IPAddress)"/> for an address written as text.</summary>
        public static string FindBestNIC(string remote)
        {
            return FindBestNIC(IPAddress.Parse(remote)).ToString();
        }

        /// <summary>
        /// True when both addresses lie in the subnet of one of this machine's interfaces.
        /// </summary>
        public static bool AreOnSameSubnetAsLocalHost(IPAddress first, IPAddress second)
        {
            if (first == null) throw new ArgumentNullException("first");
            if (second == null) throw new ArgumentNullException("second");
            foreach (UnicastIPAddressInformation info in GetLocalUnicastAddresses())
            {
                if (info.IPv4Mask == null) continue;
                if (InSubnet(info.Address, info.IPv4Mask, first) && InSubnet(info.Address, info.IPv4Mask, second))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The endpoint with its host name replaced by one of the host's IPv4 addresses: with an
        /// upstream, the first one on the same subnet as <paramref name="upstream"/> when there is
        /// one; else the first one. An endpoint that already holds an address is returned as is.
        /// </summary>
        public static Uri DnsResolve(Uri endpoint, bool hasUpstream, IPAddress upstream)
        {
            if (endpoint == null) throw new ArgumentNullException("endpoint");
            if (endpoint.HostNameType != UriHostNameType.Dns) return endpoint;

            List<IPAddress> candidates = new List<IPAddress>();
            foreach (IPAddress address in Dns.GetHostAddresses(endpoint.Host))
                if (address.AddressFamily == AddressFamily.InterNetwork) candidates.Add(address);
            if (candidates.Count == 0)
                throw new ArgumentException("The host " + endpoint.Host + " has no IPv4 address.", "endpoint");

            IPAddress chosen = candidates[0];
            if (hasUpstream && upstream != null)
            {
                foreach (IPAddress address in candidates)
                {
                    if (AreOnSameSubnetAsLocalHost(address, upstream))
                    {
                        chosen = address;
                        break;
                    }
                }
            }

            UriBuilder builder = new UriBuilder(endpoint);
            builder.Host = chosen.ToString();
            return builder.Uri;
        }

        /// <summary>
        /// True for a mask of four dotted parts, each a number from 0 to 255 or "*" (any), such
        /// as "192.168.*.*".
        /// </summary>
        public static bool IsValidMask(string mask)
        {
            if (string.IsNullOrEmpty(mask))
                return false;
            string[] parts = mask.Split('.');
            if (parts.Length != 4)
                return false;
            foreach (string part in parts)
            {
                byte value;
                if (part != "*" && !byte.TryParse(part, out value))
                    return false;
            }
            return true;
        }

        /// <summary>True when each part of the address equals the mask's part or the mask's part is "*".</summary>
        public static bool IsIpAddressMatchingMask(string ipAddress, string[] mask)
        {
            string[] parts = (ipAddress ?? string.Empty).Split('.');
            if (parts.Length != mask.Length)
                return false;
            for (int i = 0; i < parts.Length; i++)
            {
                if (mask[i] != "*" && mask[i] != parts[i])
                    return false;
            }
            return true;
        }

        private static bool InSubnet(IPAddress network, IPAddress mask, IPAddress address)
        {
            if (address.AddressFamily != AddressFamily.InterNetwork || network.AddressFamily != AddressFamily.InterNetwork)
                return false;
            byte[] n = network.GetAddressBytes();
            byte[] m = mask.GetAddressBytes();
            byte[] a = address.GetAddressBytes();
            if (m.Length != 4) return false;
            for (int i = 0; i < 4; i++)
                if ((n[i] & m[i]) != (a[i] & m[i])) return false;
            return true;
        }

        private static IEnumerable<UnicastIPAddressInformation> GetLocalUnicastAddresses()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    continue;
                foreach (UnicastIPAddressInformation info in nic.GetIPProperties().UnicastAddresses)
                    if (info.Address.AddressFamily == AddressFamily.InterNetwork) yield return info;
            }
        }
    }
}
