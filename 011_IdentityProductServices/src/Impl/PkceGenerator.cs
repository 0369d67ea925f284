/*
 * Produces a PKCE pair: a random code verifier and its base64url-encoded SHA-256 challenge. Each
 * is also kept in a property after it is generated. GetCodeChallenge hashes whatever verifier it
 * is given, so callers pass the value from GetCodeVerifier to get a matching pair.
 */
using System.Security.Cryptography;
using System.Text;
using Identity.Product.Services.Interfaces;
using Microsoft.IdentityModel.Tokens;

namespace Identity.Product.Services.Impl
{
    public class PkceGenerator : IPkceGenerator
    {
        public string CurrentCodeVerifier { get; private set; }

        public string CurrentCodeChallenge { get; private set; }

        public string GetCodeVerifier()
        {
            // 32 random bytes base64url-encode without padding to 43 characters (32 × 4 / 3
            // rounded up).
            var tokenData = new byte[32];
            using (var rnc = RandomNumberGenerator.Create())
            {
                rnc.GetBytes(tokenData);
            }
            CurrentCodeVerifier = Base64UrlEncoder.Encode(tokenData);
            return CurrentCodeVerifier;
        }

        public string GetCodeChallenge(string codeVerifier)
        {
            using (var sha = SHA256.Create())
            {
                // The challenge hashes the verifier's UTF-8 text, not the original random bytes.
                var challengeBytes = sha.ComputeHash(Encoding.UTF8.GetBytes(codeVerifier));
                CurrentCodeChallenge = Base64UrlEncoder.Encode(challengeBytes);
            }

            return CurrentCodeChallenge;
        }
    }
}
