/*
 * Extension methods hash a string's ASCII bytes with MD5 or SHA-1 and return the digest as
 * uppercase hexadecimal; both go through CalculateHash, which disposes the algorithm instance it
 * is given.
 */
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SolraTor.EmailValidator.Core.Security
{
    public static class HashHelper
    {
        public static string CalculateMd5Hash(this string input)
        {
            return CalculateHash(input, MD5.Create());
        }

        public static string CalculateSha1Hash(this string input)
        {
            return CalculateHash(input, SHA1.Create());
        }

        /// <summary>
        /// Non-ASCII characters encode as '?'; MD5 yields 32 hex characters and SHA-1 yields 40.
        /// </summary>
        private static string CalculateHash(string input, HashAlgorithm hashAlgorithm)
        {
            byte[] hash;

            using (hashAlgorithm)
            {
                var inputBytes = Encoding.ASCII.GetBytes(input);
                hash = hashAlgorithm.ComputeHash(inputBytes);
            }

            var sb = new StringBuilder();
            foreach (var b in hash)
            {
                sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }
    }
}
