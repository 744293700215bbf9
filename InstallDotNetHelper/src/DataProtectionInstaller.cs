/*
 * Keeps a passphrase in the local machine registry under Software\Syravex\Dranenor, encrypted with
 * machine-scope DPAPI plus a fixed entropy and stored as Base64 text. SetPassPhrase writes the
 * Password value through LocalMachineEncryptData, and GetPassPhrase reads it back through
 * LocalMachineDecryptData, so both sides must use the same text encoding and entropy. The first
 * time a stored Password is replaced, its encrypted value is copied to OldPassword and kept from
 * then on.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;


namespace InstallDotNetHelper
{
    /// <summary>
    /// COM clients create it through the public parameterless constructor; the class holds no
    /// instance state, so every call works straight from the registry.
    /// </summary>
    [Guid("68293856-96C2-49b2-B00E-99C753353F8D")]
    [ComVisible(true)]
    public class DataProtectionInstaller
    {
        private static readonly String SyravexKey = "Syravex";
        private static readonly String DranenorKey = "Dranenor";
        private static readonly String PasswordKey = "Password";
        private static readonly String OldPasswordKey = "OldPassword";
        /// <summary>
        /// Protect and Unprotect must get the same bytes here; changing them makes the first
        /// Unprotect of already stored values fail and fall back to the no-entropy attempt.
        /// </summary>
        private static readonly byte[] Entropy = Encoding.Unicode.GetBytes("Syravex.Dranenor.DataProtection");
        public DataProtectionInstaller()
        {

        }

        /// <summary>
        /// Cuts the string at its first NUL character, so "abc" followed by NUL and "xyz" becomes
        /// "abc"; a string without NUL comes back unchanged.
        /// </summary>
        private static string RemoveBadChar(string str)
        {
            int length = str.IndexOf('\0');
            if (length > 0 && length < str.Length) { str = str.Substring(0, length); }
            return str;
        }

        public string GetPassPhrase()
        {
            // Stays empty when the key, the subkey or the Password value is missing, is not a
            // string, or is empty.
            string returnValue = string.Empty;
            // The parent key is opened read-only. The child key below is also opened read-only, so
            // reading the passphrase needs only read access to that key.
            using (RegistryKey SyravexReg = Registry.LocalMachine.OpenSubKey(@"Software\" + SyravexKey, false))
            {
                if (SyravexReg != null)
                {
                    using (RegistryKey NextvaReg = SyravexReg.OpenSubKey(DranenorKey, false))
                    {
                        if (NextvaReg != null)
                        {
                            string encryptedPwd = NextvaReg.GetValue(PasswordKey) as string;
                            if (!string.IsNullOrEmpty(encryptedPwd))
                            {
                                // Bad Base64, or a value that neither Unprotect attempt accepts,
                                // throws out of GetPassPhrase.
                                returnValue = LocalMachineDecryptData(encryptedPwd);
                            }
                           
                        }
                    }
                }
            }
            return returnValue;
        }

        public void SetPassPhrase(string _passphrase)
        {
            _passphrase = RemoveBadChar(_passphrase);
            string keyName = string.Format(@"Software\{0}\{1}", SyravexKey, DranenorKey);
            // Opens or creates the whole path for writing, so this needs write access to
            // HKEY_LOCAL_MACHINE.
            using (RegistryKey DranenorReg = Registry.LocalMachine.CreateSubKey(keyName))
            {
                // OldPassword is filled only once: with Password=A, setting B stores OldPassword=A
                // and Password=B, and a later set of C leaves OldPassword at A.
                string oldEncryptedPwd = DranenorReg.GetValue(OldPasswordKey) as string;
                if (string.IsNullOrEmpty(oldEncryptedPwd))
                {
                    string encryptedPwd = DranenorReg.GetValue(PasswordKey) as string;
                    if (!string.IsNullOrEmpty(encryptedPwd))
                    {
                        DranenorReg.SetValue(OldPasswordKey, encryptedPwd);
                    }
                }
                // An empty passphrase is stored as an empty, unencrypted value, which
                // GetPassPhrase reads back as an empty string.
                if (!string.IsNullOrEmpty(_passphrase))
                {
                    _passphrase = LocalMachineEncryptData(_passphrase);
                }
                DranenorReg.SetValue(PasswordKey, _passphrase);
            }
        }

        /// <summary>
        /// Encrypts UTF-16 bytes with machine scope and this helper's entropy, so only a program
        /// that holds that entropy can decrypt them on this machine, and none on another machine.
        /// The result is Base64 so it can be stored as a registry string.
        /// </summary>
        public string LocalMachineEncryptData(string _strDataToProtect)
        {
            _strDataToProtect = RemoveBadChar(_strDataToProtect);
            string encryptedData = null;

            byte[] msg = Encoding.Unicode.GetBytes(_strDataToProtect);

            if (msg != null)
            {
                byte[] encryptedavow = ProtectedData.Protect(msg, Entropy, DataProtectionScope.LocalMachine);
                encryptedData = Convert.ToBase64String(encryptedavow);
            }
            return encryptedData;
        }

        public string LocalMachineDecryptData(string _protectedData)
        {
            _protectedData = RemoveBadChar(_protectedData);
            byte[] unEncryptedData = null;
            if (_protectedData != null)
            {
                // Throws FormatException when the text is not valid Base64, before any decryption
                // is tried.
                byte[] encryptedavow = Convert.FromBase64String(_protectedData);

                try
                {
                    unEncryptedData = ProtectedData.Unprotect(encryptedavow,
                        Entropy, DataProtectionScope.LocalMachine);
                }
                catch (CryptographicException)
                {
                    // A value stored before the entropy was used, e.g. the password of the
                    // installed version.
                    unEncryptedData = ProtectedData.Unprotect(encryptedavow,
                        null, DataProtectionScope.LocalMachine);
                }
            }
            // Decodes as UTF-16 to mirror LocalMachineEncryptData; if the fallback Unprotect also
            // fails, its exception propagates and this line is not reached.
            return Encoding.Unicode.GetString(unEncryptedData);
        }
    }
}
