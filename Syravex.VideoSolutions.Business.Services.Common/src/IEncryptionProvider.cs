/*
 * Returns RSA key parameters in the framework's RSAParameters structure.
 */
using System.Security.Cryptography;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    public interface IEncryptionProvider
    {
        RSAParameters RetrieveRSAPublicKey();
    }
}
