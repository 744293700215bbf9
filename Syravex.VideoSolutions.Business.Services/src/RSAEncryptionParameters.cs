using System;
using System.Security.Cryptography;

namespace Syravex.VideoSolutions.Business.Services
{
    /// <summary>
    /// Wrapper around encryption paramters.
    /// </summary>
    internal class RSAEncryptionParameters
    {
        #region Properties

        /// <summary>
        /// Gets the private key portion of RSA key pair.
        /// </summary>
        public RSAParameters PrivateKey { get; private set; }
        /// <summary>
        /// Gets the public key portion of RSA key pair.
        /// </summary>
        public RSAParameters PublicKey { get; private set; }
        #endregion // Properties

        #region Fields

        /// <summary>
        /// Holds the time the key pair was generated, in UTC. The constructor assigns it again once
        /// generation finishes.
        /// </summary>
        private DateTime m_utcCreationTime = DateTime.UtcNow;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RSAEncryptionParameters"/> class.
        /// </summary>
        public RSAEncryptionParameters()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                // Exporting with true adds the private fields (D, P, Q and the CRT values).
                // Exporting with false gives only the modulus and exponent, so the public key
                // shares no private material.
                this.PrivateKey = rsa.ExportParameters(true);
                this.PublicKey = rsa.ExportParameters(false);

                // Clear releases the provider's key resources once both exports are taken. The
                // exported structs keep their own copies of the key values.
                rsa.Clear();
            }

            m_utcCreationTime = DateTime.UtcNow;
        }
        #endregion // Constructors
    }
}
