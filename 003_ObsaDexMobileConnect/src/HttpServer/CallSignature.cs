using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// A call is signed with base64(HMAC-SHA256(key: application id, data: timestamp)); the timestamp is
    /// Unix seconds and must lie within the allowed skew of this machine's clock.
    /// </summary>
    public class CallSignature : ICallSignature
    {
        private static readonly TimeSpan _allowedSkew = TimeSpan.FromMinutes(5);
        private readonly IServerInfoProvider _serverInfoProvider;

        public CallSignature(IServerInfoProvider serverInfoProvider)
        {
            _serverInfoProvider = serverInfoProvider;
        }

        public bool IsValid(string signature, string requestTimestamp)
        {
            if (string.IsNullOrEmpty(signature) ||
                !long.TryParse(requestTimestamp, NumberStyles.None, CultureInfo.InvariantCulture, out long seconds))
                return false;

            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (Math.Abs(now - seconds) > _allowedSkew.TotalSeconds)
                return false;

            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(_serverInfoProvider.GetApplicationId())))
            {
                var expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(requestTimestamp)));
                return string.Equals(expected, signature, StringComparison.Ordinal);
            }
        }
    }
}
