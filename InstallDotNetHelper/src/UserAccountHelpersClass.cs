/*
 * Looks up the account name for a fixed SID through the Win32 LookupAccountSid call and returns it
 * to a COM caller through a ref string. The first call uses default-sized buffers. When it reports
 * ERROR_INSUFFICIENT_BUFFER, the buffers are grown to the sizes it returned and the call is made
 * once more.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using System.Security.Authentication;
using System.Security.Principal;

namespace InstallDotNetHelper
{
    [Guid("D339252E-BAC7-4b83-B93D-E35B68C33CFD")] //ComVisible
    [ComVisible(true)]
    public class UserAccountHelpersClass : UserAccountHelpers
    {
        private const int NO_ERROR = 0;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read this call's error code; the two ref
        /// counts carry buffer sizes in and required sizes back out.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool LookupAccountSid(
           string lpSystemName,
           [MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
           StringBuilder lpName,
           ref UInt32 cchName,
           StringBuilder ReferencedDomainName,
           ref UInt32 cchReferencedDomainName,
           out SID_NAME_USE peUse);

        /// <summary>
        /// Numbering starts at 1 to match the Win32 values; here the result is only printed.
        /// </summary>
        enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        public bool GetAdminAccountName(ref string AdminAccount)
        {
            // A new StringBuilder has a small default capacity, so a longer name makes the first
            // lookup fail and report the needed size in cchName.
            StringBuilder name = new StringBuilder();
            uint cchName = (uint)name.Capacity;
            StringBuilder referencedDomainName = new StringBuilder();
            uint cchReferencedDomainName = (uint)referencedDomainName.Capacity;
            SID_NAME_USE sidUse;

            // S-1-5-32-544
            byte[] sid = new byte[16] {1,2,0,0,0,0,0,5,32,0,0,0,32,2,0,0};

            // Stays NO_ERROR only if one of the two lookups succeeds.
            int err = NO_ERROR;
            if (!LookupAccountSid(null, sid, name, ref cchName, referencedDomainName, ref cchReferencedDomainName, out sidUse))
            {
                err = Marshal.GetLastWin32Error();
                if (err == ERROR_INSUFFICIENT_BUFFER)
                {
                    name.EnsureCapacity((int)cchName);
                    referencedDomainName.EnsureCapacity((int)cchReferencedDomainName);
                    err = NO_ERROR;
                    if (!LookupAccountSid(null, sid, name, ref cchName, referencedDomainName, ref cchReferencedDomainName, out sidUse))
                        err = Marshal.GetLastWin32Error();
                }
            }
            // Only the account name is returned; the domain part is printed but not passed back.
            if (err == 0)
            {
                Console.WriteLine("Found account {0} : {1}\\{2}",
                    sidUse, referencedDomainName.ToString(), name.ToString());
                AdminAccount = name.ToString();
                return true;
            }
            else
            {
                Console.WriteLine("Error : {0}", err);
                // On failure the ref argument is cleared rather than left as passed in.
                AdminAccount = string.Empty;
                return false;
            }
        }
    }
}
