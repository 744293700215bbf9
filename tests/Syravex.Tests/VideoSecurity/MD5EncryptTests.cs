/*
 * Checks that MD5EncryptString, called through the IMD5Encrypt interface, returns a 32-character
 * lowercase hexadecimal digest, including for an empty input string.
 */
using Syravex.Video.Security;
using Xunit;

namespace Syravex.Tests.VideoSecurity
{
    public class MD5EncryptTests
    {
        [Fact]
        public void MD5EncryptString_GivesLowercaseHexDigest()
        {
            IMD5Encrypt md5 = new MD5Encrypt();

            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", md5.MD5EncryptString("abc"));
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", md5.MD5EncryptString(string.Empty));
        }
    }
}
