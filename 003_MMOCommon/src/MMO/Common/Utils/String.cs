using System;
using System.Security.Cryptography;
using System.Text;

namespace MMO.Common.Utils
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class String
    {
        /// <summary>
        /// Lowercase hex SHA-256 of the UTF-8 bytes of value.
        /// </summary>
        public static string Hash(string value)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(value));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
