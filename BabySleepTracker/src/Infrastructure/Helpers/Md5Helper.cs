/*
 * Hashes the string's bytes in Encoding.Default with MD5 and returns the 16-byte digest as 32
 * lowercase hex characters, two per byte from the "x2" format.
 */
using System.Security.Cryptography;
using System.Text;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class Md5Helper
    {
        public static string Create(string input)
        {
            var inputBytes = Encoding.Default.GetBytes(input);
            var hash = MD5.Create().ComputeHash(inputBytes);
            return HashToString(hash);
        }

        private static string HashToString(byte[] hash)
        {
            var hex = new StringBuilder();
            foreach (var by in hash)
            {
                hex.Append(by.ToString("x2"));
            }
            return hex.ToString();
        }
    }
}
