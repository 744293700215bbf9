/*
 * Encrypts text with an RSA public key given as XML. The key string is deserialized into
 * RSAParameters with XmlSerializer and imported into an RSACryptoServiceProvider, and the data is
 * encrypted with OAEP padding. Strings are encoded as UTF-16 (Encoding.Unicode) before encryption,
 * so decrypted bytes must be decoded the same way.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Syravex.VideoSolutions.Helpers;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Syravex.Vms.Security
{
    public class RSAEncryption
    {
        public static byte[] Encrypt(string strData, string publicKey)
        {
            byte[] data = Encoding.Unicode.GetBytes(strData);
            return Encrypt(data, publicKey);
        }

        private static byte[] Encrypt(byte[] data, string publicKey)
        {
            StringReader stringReader = new StringReader(publicKey);
            XmlSerializer xs = new XmlSerializer(typeof(RSAParameters));
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // Prohibiting DTDs and clearing the resolver stops the key XML from pulling in
            // external entities or documents.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            RSAParameters pubKey;
            using (XmlReader xmlReader = XmlReader.Create(stringReader, readerSettings))
            {
                pubKey = (RSAParameters)xs.Deserialize(xmlReader);
            }
            return Encrypt(data, pubKey);
        }

        private static byte[] Encrypt(byte[] data, RSAParameters pubKey)
        {
            RSACryptoServiceProvider rsaEncryptor = new RSACryptoServiceProvider();

            rsaEncryptor.ImportParameters(pubKey);
            // The true flag selects OAEP padding, which caps plaintext at the key size minus the
            // padding overhead. Longer input, at two bytes per UTF-16 character, makes Encrypt
            // throw.
            return rsaEncryptor.Encrypt(data, true);
        }

        public static string EncryptToBase64(string strData, string publicKey)
        {
            byte[] data = Encoding.Unicode.GetBytes(strData);
            byte[] encryptedBytes = Encrypt(data, publicKey);
            return Convert.ToBase64String(encryptedBytes);
        }
    }
}
