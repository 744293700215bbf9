/*
 * Tests the security helpers against the framework's own primitives. RSAEncryption is checked by a
 * round trip: a fresh key pair's public half goes to EncryptToBase64 as XML, and the private half
 * must decrypt the result. A key string that carries a document type must be refused.
 * AssemblyLoader must resolve an already loaded assembly by short name, return null for an unknown
 * one, log the cache hit, and load a DLL given by folder and file name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Syravex.Vms.Security;
using Xunit;

namespace Syravex.Tests.VmsSecurity
{
    public class RSAEncryptionTests
    {
        [Fact]
        public void EncryptToBase64_WithXmlPublicKey_DecryptsWithThePrivateKey()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                StringWriter publicKey = new StringWriter();
                // ExportParameters(false) leaves out the private fields, so only the public key is
                // written as RSAParameters XML.
                new XmlSerializer(typeof(RSAParameters)).Serialize(publicKey, rsa.ExportParameters(false));

                string cipher = RSAEncryption.EncryptToBase64("pass:1234", publicKey.ToString());

                // Decrypt with true uses OAEP padding and the bytes are read as UTF-16. The round
                // trip passes only if EncryptToBase64 uses the same padding and text encoding.
                byte[] plain = rsa.Decrypt(Convert.FromBase64String(cipher), true);
                Assert.Equal("pass:1234", Encoding.Unicode.GetString(plain));
            }
        }

        [Fact]
        public void Encrypt_RejectsAKeyWithADocumentType()
        {
            // The entity declaration gives the key XML a document type. ThrowsAny also accepts any
            // exception derived from InvalidOperationException.
            string key = "<!DOCTYPE RSAParameters [<!ENTITY x \"y\">]><RSAParameters />";

            Assert.ThrowsAny<InvalidOperationException>(() => RSAEncryption.Encrypt("data", key));
        }
    }

    public class AssemblyLoaderTests
    {
        [Fact]
        public void GetAssembly_ReturnsLoadedAssembly_ByShortName_AndNullForUnknown()
        {
            // The requested version differs from the loaded assembly's version, so the lookup has
            // to match on the short name alone.
            Assembly loaded = AssemblyLoader.GetAssembly("Syravex.Vms.Security, Version=9.9.9.9, Culture=neutral, PublicKeyToken=null");

            Assert.Same(typeof(AssemblyLoader).Assembly, loaded);
            Assert.Null(AssemblyLoader.GetAssembly("Syravex.Not.There, Version=1.0.0.0"));
            Assert.Contains("loaded from cache", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AssemblyLoader.log")));
        }

        [Fact]
        public void GetAssembly_LoadsTheDllFromTheGivenFolder()
        {
            // The folder is wherever the test run placed the video security assembly, which gives
            // a real DLL to load by file name.
            string folder = Path.GetDirectoryName(typeof(Syravex.Video.Security.MD5Encrypt).Assembly.Location);

            Assembly loaded = AssemblyLoader.GetAssembly(folder, "Syravex.Video.Security.dll");

            Assert.NotNull(loaded);
            Assert.Equal("Syravex.Video.Security", loaded.GetName().Name);
        }
    }
}
