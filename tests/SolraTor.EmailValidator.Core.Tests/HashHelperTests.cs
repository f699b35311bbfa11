/*
 * Pins both hash extensions to uppercase hexadecimal output, using the known digests of "abc".
 */
using SolraTor.EmailValidator.Core.Security;
using Xunit;

namespace SolraTor.EmailValidator.Core.Tests
{
    public class HashHelperTests
    {
        [Fact]
        public void CalculateMd5HashGivesUpperCaseHexDigest()
        {
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", "abc".CalculateMd5Hash());
        }

        [Fact]
        public void CalculateSha1HashGivesUpperCaseHexDigest()
        {
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", "abc".CalculateSha1Hash());
        }
    }
}
