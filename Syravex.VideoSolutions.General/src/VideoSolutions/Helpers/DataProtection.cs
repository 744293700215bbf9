using System;
using System.Security.Cryptography;
using System.Text;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>
    /// Protects secrets (passwords, passkeys) with the machine's key: any account of this machine
    /// can read them back, no other machine can. The protected text is Base64.
    /// </summary>
    public static class DataProtection
    {
        /// <summary>Protects <paramref name="data"/> (UTF-16) with the machine's key, as Base64.</summary>
        public static string LocalMachineEncryptData(string data)
        {
            byte[] plain = Encoding.Unicode.GetBytes(data ?? string.Empty);
            return Convert.ToBase64String(ProtectedData.Protect(plain, null, DataProtectionScope.LocalMachine));
        }

        /// <summary>Reads back what <see cref="LocalMachineEncryptData"/> protected.</summary>
        public static string LocalMachineDecryptData(string protectedData)
        {
            byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(protectedData), null, DataProtectionScope.LocalMachine);
            return Encoding.Unicode.GetString(plain);
        }
    }
}
