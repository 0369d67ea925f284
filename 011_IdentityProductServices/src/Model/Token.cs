/*
 * Holds an access token and the account fields tied to it, and decides expiry locally from the
 * creation time and lifetime. Revoke and Copy both change this instance in place rather than
 * creating a new one. Copy keeps the current refresh token and ObsaDexId when the source leaves
 * them empty.
 */
namespace Identity.Product.Services.Model
{
    using System;

    public sealed class Token
    {
        private const int PreemptiveExpirationMargin = 60; // 1 minute

        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime CreationTime { get; set; }
        /// <summary>
        /// Expiry is brought forward by 60 seconds. With CreationTime 10:00:00 and ExpiresIn 3600,
        /// IsExpired turns true at 10:59:00. The check uses local DateTime.Now, so CreationTime is
        /// compared as local time.
        /// </summary>
        public bool IsExpired => DateTime.Now >= CreationTime.AddSeconds(ExpiresIn - PreemptiveExpirationMargin);
        public int ExpiresIn { get; set; }
        public string Scope { get; set; }
        public string TokenType { get; set; }
        public string ObsaDexId { get; set; }
        public bool IsActivated { get; set; }

        /// <summary>
        /// Scope, TokenType and CreationTime are kept. ExpiresIn 0 places the expiry one minute
        /// before CreationTime, so IsExpired reads true.
        /// </summary>
        public void Revoke()
        {
            AccessToken = string.Empty;
            RefreshToken = string.Empty;
            ExpiresIn = 0;
            ObsaDexId = string.Empty;
            IsActivated = false;
        }

        public void Copy(Token copy)
        {
            // A null source is treated as a sign-out and revokes this token.
            if (copy == null)
            {
                Revoke();
                return;
            }

            // Unlike RefreshToken and ObsaDexId below, these fields are overwritten even when the
            // source value is null or empty.
            AccessToken = copy.AccessToken;
            CreationTime = copy.CreationTime;
            ExpiresIn = copy.ExpiresIn;
            Scope = copy.Scope;
            TokenType = copy.TokenType;
            IsActivated = copy.IsActivated;

            // Copy down these properties only if specified.
            if (!string.IsNullOrEmpty(copy.RefreshToken))
            {
                RefreshToken = copy.RefreshToken;
            }

            if (!string.IsNullOrEmpty(copy.ObsaDexId))
            {
                ObsaDexId = copy.ObsaDexId;
            }
        }
    }
}
