using System;
using System.Security.Cryptography;

namespace ObsaDex.CloudServices.Api.OAuth
{
    internal static class HashUtils
    {
        /// <summary>
        /// Hashes the specified string into a SHA-512 hash.  This mirrors exactly what
        /// the ObsaDex IDS does to store the hashed password in the Database.  We need to do this hash
        /// in order to pass the same value in the request
        /// </summary>
        /// <param name="str">The string to hash</param>
        /// <returns>The hashed string</returns>
        public static string HashStringWithSHA512(string str)
        {
            using (var sha512 = new SHA512Managed())
            {
                var inputBytes = System.Text.Encoding.Unicode.GetBytes(str);
                var hashBytes = sha512.ComputeHash(inputBytes);
                return BitConverter.ToString(hashBytes);
            }
        }
    }

    public abstract class SHA512 : HashAlgorithm
    {
        protected SHA512()
        {
            HashSizeValue = 512;
        }
    }
}
