using System;
using System.Security.Cryptography;
using System.Text;

namespace Syravex.VideoSolutions
{
    /// <summary>A user's credentials, as sent to the site's access control service.</summary>
    [Serializable]
    public class SyravexCredential
    {
        /// <summary>The credentials of that user for that sign-in mode.</summary>
        public SyravexCredential(string userName, string password, AuthenticationModes authenticationMode)
        {
            UserName = userName;
            Password = password;
            AuthenticationMode = authenticationMode;
        }

        /// <summary>The user's name.</summary>
        public string UserName { get; private set; }

        /// <summary>The password; once encrypted, the base-64 text of its encryption.</summary>
        public string Password { get; private set; }

        /// <summary>The sign-in mode.</summary>
        public AuthenticationModes AuthenticationMode { get; private set; }

        /// <summary>True once the password is encrypted.</summary>
        public bool IsEncrypted { get; private set; }

        /// <summary>
        /// Encrypts the password (RSA with OAEP) with the site's public key (XML); a null key (a
        /// site that asks for none) leaves it as it is.
        /// </summary>
        public void EncryptCredentials(string encryptKeyInfo)
        {
            if (encryptKeyInfo == null || IsEncrypted) return;
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(encryptKeyInfo);
                Password = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(Password ?? string.Empty), true));
            }
            IsEncrypted = true;
        }
    }

    /// <summary>The site's access control service ("AccessControlService"): signs users in.</summary>
    public interface IAccessControl
    {
        /// <summary>The site's sign-in mode; sets the site's <see cref="Site.EncryptKeyInfo"/>.</summary>
        AuthenticationModes GetAuthenticationMode(ref Site site);

        /// <summary>Signs the user in; sets the site's identity.</summary>
        void Authenticate(SyravexCredential credential, ref Site site);
    }
}
