using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// The names the control center gives its entities (users, groups, workstations, sites): a
    /// letter, digit or underscore first, then letters, digits, spaces and . _ - @ '.
    /// </summary>
    public static class Identifier
    {
        private static readonly Regex s_name = new Regex(@"^[\p{L}\p{N}_][\p{L}\p{N}_ .\-@']*$");
        private static readonly Regex s_domainName = new Regex(@"^[\p{L}\p{N}_][\p{L}\p{N}_ .\-@'\\]*$");

        /// <summary>True when <paramref name="name"/> is a valid entity name.</summary>
        public static bool IsValid(string name)
        {
            return name != null && s_name.IsMatch(name);
        }

        /// <summary>True when <paramref name="name"/> is a valid name, which may also be a domain name (DOMAIN\name).</summary>
        public static bool IsValidEx(string name)
        {
            return name != null && s_domainName.IsMatch(name) && name.IndexOf('\\') == name.LastIndexOf('\\') && !name.EndsWith("\\", StringComparison.Ordinal);
        }
    }

    /// <summary>E-mail addresses.</summary>
    public static class Email
    {
        private static readonly Regex s_address = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        /// <summary>True when <paramref name="text"/> is an e-mail address (name@domain.tld).</summary>
        public static bool IsEmail(string text)
        {
            return text != null && s_address.IsMatch(text.Trim());
        }
    }

    /// <summary>Compares IPv4 addresses as numbers.</summary>
    public static class IPCompare
    {
        private static uint Value(string address)
        {
            byte[] bytes = IPAddress.Parse(address).GetAddressBytes();
            if (bytes.Length != 4)
            {
                throw new FormatException(address + " is not an IPv4 address.");
            }
            return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
        }

        /// <summary>True when <paramref name="address"/> comes at or after <paramref name="other"/>.</summary>
        public static bool IsGreaterThanOrEqual(string address, string other)
        {
            return Value(address) >= Value(other);
        }

        /// <summary>True when <paramref name="address"/> comes at or before <paramref name="other"/>.</summary>
        public static bool IsLessThanOrEqual(string address, string other)
        {
            return Value(address) <= Value(other);
        }
    }

    /// <summary>A country the sites can be in.</summary>
    public class Country
    {
        /// <summary>A country by its English name and its ISO code.</summary>
        public Country(string name, string code)
        {
            Name = name;
            Code = code;
        }

        /// <summary>The country's English name.</summary>
        public string Name { get; private set; }
        /// <summary>The country's two-letter ISO code.</summary>
        public string Code { get; private set; }

        /// <summary>The country's name.</summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The countries known to the system (its specific cultures' regions).</summary>
    public static class CountryEnumerator
    {
        /// <summary>The countries, numbered from 0 in the order the system lists them.</summary>
        public static Dictionary<int, Country> GetCountries()
        {
            Dictionary<int, Country> countries = new Dictionary<int, Country>();
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region;
                try
                {
                    region = new RegionInfo(culture.Name);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                if (region.TwoLetterISORegionName.Length == 2 && seen.Add(region.TwoLetterISORegionName))
                {
                    countries[countries.Count] = new Country(region.EnglishName, region.TwoLetterISORegionName);
                }
            }
            return countries;
        }
    }
}
