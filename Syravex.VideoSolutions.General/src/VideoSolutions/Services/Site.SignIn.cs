namespace Syravex.VideoSolutions
{
    /// <summary>The site's sign-in key.</summary>
    public partial class Site
    {
        /// <summary>
        /// The public key (RSA, as XML) the site's access control service gives for encrypting the
        /// credentials sent to it (<see cref="SyravexCredential.EncryptCredentials"/>); null before it is asked.
        /// </summary>
        public string EncryptKeyInfo { get; set; }
    }
}
