using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// Windows account helpers: running code as another user, checking for administrator rights
    /// and reading a secure string.
    /// </summary>
    public static class SecurityHelper
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string username, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Logs the given account on and impersonates it; disposing the result reverts to the
        /// caller's own identity. Throws a <see cref="Win32Exception"/> when the log on fails.
        /// </summary>
        public static IDisposable ImpersonateUser(string domain, string username, string password)
        {
            IntPtr token;
            if (!LogonUser(username, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                using (WindowsIdentity identity = new WindowsIdentity(token))
                {
                    return identity.Impersonate();
                }
            }
            finally
            {
                CloseHandle(token);
            }
        }

        /// <summary>
        /// True when the current Windows user is in the built-in Administrators role.
        /// </summary>
        public static bool IsAnAdministrator()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// The plain text held by a secure string; null gives null.
        /// </summary>
        public static string ConvertToUnsecureString(SecureString secureString)
        {
            if (secureString == null)
            {
                return null;
            }
            IntPtr unmanaged = IntPtr.Zero;
            try
            {
                unmanaged = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(unmanaged);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanaged);
            }
        }
    }
}
