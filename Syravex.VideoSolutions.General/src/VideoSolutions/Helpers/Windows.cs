using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>Windows accounts.</summary>
    public static class Windows
    {
        /// <summary>The name of the LocalSystem account.</summary>
        public const string LocalSystemAccountName = @"NT AUTHORITY\SYSTEM";

        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The principal of the Windows account (domain\user) signed on with that password;
        /// throws Win32Exception when Windows refuses the sign-on.
        /// </summary>
        public static IPrincipal GetWindowsPrincipal(string domain, string userName, string password)
        {
            IntPtr token;
            if (!LogonUser(userName, domain, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                return new WindowsPrincipal(new WindowsIdentity(token));
            }
            finally
            {
                CloseHandle(token);
            }
        }
    }
}
