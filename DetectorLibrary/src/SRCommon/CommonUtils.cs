using Microsoft.Win32;

namespace SRCommon
{
    /// <summary>
    /// Helpers shared by the detector handlers.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE; null when the key or the value is missing.
        /// </summary>
        /// <param name="keyName">Path of the key below HKEY_LOCAL_MACHINE.</param>
        /// <param name="valueName">Name of the value.</param>
        public static object GetRegValue(string keyName, string valueName)
        {
            return GetRegValue(keyName, valueName, null);
        }

        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE; <paramref name="defaultValue"/> when the key or
        /// the value is missing.
        /// </summary>
        /// <param name="keyName">Path of the key below HKEY_LOCAL_MACHINE.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <param name="defaultValue">What a missing key or value reads as.</param>
        public static object GetRegValue(string keyName, string valueName, object defaultValue)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
            }
        }
    }
}
