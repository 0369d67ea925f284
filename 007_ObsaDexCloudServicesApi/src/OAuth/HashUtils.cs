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
            using (var cryptoToUse = new SHA512Managed())
            {
                var unencryptedBytes = System.Text.Encoding.Unicode.GetBytes(str);
                var encryptedBytes = cryptoToUse.ComputeHash(unencryptedBytes);
                return BitConverter.ToString(encryptedBytes);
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
