/*
 * Describes one category record for native interop: a GUID, a locale number and a description,
 * laid out sequentially at four-byte packing with Unicode strings. Only the GUID can be read back.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Resources;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.AccessControl;
using System.ServiceProcess;
using Syravex.Logging;
using Syravex.MelroVex;

namespace Syravex.MelroVex.Helpers
{
    #region CategoryInfo
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    [CLSCompliant(false)]
    public struct CategoryInfo
    {
        private Guid m_categoryID;
        private uint m_localeID;

        /// <summary>
        /// Kept inline as a fixed 128-character buffer rather than a pointer, so longer text is cut
        /// short when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        private string m_description;

        internal CategoryInfo(Guid categoryID, uint localeID, string description)
        {
            m_categoryID = categoryID;
            m_localeID = localeID;
            m_description = description;
        }

        internal Guid CategoryID
        {
            get
            {
                return m_categoryID;
            }
        }
    }
    #endregion
}
