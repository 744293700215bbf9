using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Syravex.Video.Security
{
    /// <summary>
    /// class that implements MD5 hashing
    /// </summary>
    [Guid("A23D2D16-0F8E-48bf-9FC8-FF94CB6D3E81")]
    public class MD5Encrypt : IMD5Encrypt
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MD5Encrypt()
        {
            
        }



        /// <summary>
        /// Function that implements MD5 hash
        /// </summary>
        /// <param name="StringToEncrypt">string to hash</param>
        /// <returns> hex encoded hash string</returns>
        public string MD5EncryptString(string StringToEncrypt)
        {
            MD5CryptoServiceProvider csp;

            byte[] hash;
            csp = new MD5CryptoServiceProvider();
            ASCIIEncoding ascii = new ASCIIEncoding();
            // Non-ASCII characters become '?' before hashing, so strings differing only in such
            // characters give the same digest. A null input throws ArgumentNullException here.
            byte[] arr = ascii.GetBytes(StringToEncrypt);
            hash = csp.ComputeHash(arr);

            // "x2" pads each byte to two lowercase hex digits, so the 16-byte digest always gives
            // 32 characters; 0x0A becomes "0a".
            string hex = "";
            foreach (byte s in hash)
                hex += s.ToString("x2");

            return hex;
        }      
    }

    [Guid("8B1A1096-DFF1-4d64-A160-D7930ECBFE84")]
    public interface IMD5Encrypt
    {
        string MD5EncryptString(string StringToEncrypt);
    }


}
