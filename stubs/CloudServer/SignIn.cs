// Stand-in for the sign-in service: accounts and clients it was given, OAuth2 token grants
// (password, client credentials, authorization code with/without PKCE, refresh, sign-in token),
// token check and sign-in tokens. Access tokens are JWT-shaped (alg none) and known only to this server.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace CloudServer
{
    public class Account
    {
        public string ObsaDexId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public bool IsActivated { get; set; } = true;
    }

    public class Grant
    {
        public Account User { get; set; }
        public string ClientId { get; set; }
        public string Scope { get; set; }
        public DateTime Expires { get; set; }
    }

    public partial class CloudServer
    {
        readonly ConcurrentDictionary<string, Account> _users = new ConcurrentDictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        readonly ConcurrentDictionary<string, string> _clients = new ConcurrentDictionary<string, string>();
        readonly ConcurrentDictionary<string, Grant> _accessTokens = new ConcurrentDictionary<string, Grant>();

        /// <summary>Lifetime of the access tokens this server issues.</summary>
        public int TokenLifetimeSeconds { get; set; } = 3600;

        public Account AddUser(string email, string password, string displayName)
        {
            var account = new Account { ObsaDexId = Guid.NewGuid().ToString("N"), Email = email, Password = password, DisplayName = displayName };
            _users[account.ObsaDexId] = account;
            return account;
        }

        public void AddClient(string clientId, string secret) => _clients[clientId] = secret;

        public Account FindUser(string obsaDexId) => obsaDexId != null && _users.TryGetValue(obsaDexId, out var a) ? a : null;

        public Account FindUserByEmail(string email) => _users.Values.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));

        public Grant FindGrant(string accessToken) =>
            _accessTokens.TryGetValue(accessToken, out var g) && g.Expires > DateTime.UtcNow ? g : null;

        internal string IssueAccessToken(Grant grant)
        {
            grant.Expires = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds);
            var claims = new Dictionary<string, object>();
            if (grant.User != null)
            {
                claims["obsadex_id"] = grant.User.ObsaDexId;
                claims["email"] = grant.User.Email;
                claims["name"] = grant.User.DisplayName;
                claims["is_activated"] = grant.User.IsActivated ? "true" : "false";
            }
            claims["client_id"] = grant.ClientId;
            claims["scope"] = grant.Scope;
            claims["exp"] = (long)(grant.Expires - new DateTime(1970, 1, 1)).TotalSeconds;
            claims["jti"] = Guid.NewGuid().ToString("N");
            var token = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(JsonConvert.SerializeObject(claims)) + ".";
            _accessTokens[token] = grant;
            return token;
        }

        static string Base64Url(string text) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        internal static string Sha512Hex(string text)
        {
            using (var sha = SHA512.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.Unicode.GetBytes(text)));
        }

        internal bool ClientSecretMatches(string clientId, string secret, string hashedWith = null)
        {
            if (clientId == null || !_clients.TryGetValue(clientId, out var known))
                return false;
            return hashedWith == null ? known == secret : Sha512Hex(known + hashedWith) == secret;
        }
    }

    static class SignIn
    {
        const string Legacy = "/OAuth/2/31-V2/";

        class Code
        {
            public Account User; public string ClientId; public string RedirectUri; public string Challenge; public string Method; public string Scope;
        }

        public static void Register(CloudServer s)
        {
            var codes = new ConcurrentDictionary<string, Code>();
            var refreshTokens = new ConcurrentDictionary<string, Grant>();
            var signInTokens = new ConcurrentDictionary<string, Account>();

            Action<Ctx> token = ctx =>
            {
                var f = ctx.Form;
                var clientId = f["client_id"];
                Grant grant = null;
                switch (f["grant_type"])
                {
                    case "password":
                        if (!s.ClientSecretMatches(clientId, f["client_secret"]))
                        {
                            InvalidClient(ctx);
                            return;
                        }
                        var user = s.FindUserByEmail(f["username"]);
                        if (user == null || user.Password != f["password"])
                        {
                            ctx.Reply(400, new { error = "invalid_request", error_detail = "invalid_user_credentials" });
                            return;
                        }
                        grant = new Grant { User = user, ClientId = clientId };
                        break;
                    case "client_credentials":
                        var onBehalf = f["obsadex_id"];
                        if (!s.ClientSecretMatches(clientId, f["client_secret"], onBehalf))
                        {
                            InvalidClient(ctx);
                            return;
                        }
                        grant = new Grant { User = s.FindUser(onBehalf), ClientId = clientId };
                        break;
                    case "authorization_code":
                        if (!codes.TryRemove(f["code"] ?? "", out var code) || code.ClientId != clientId || code.RedirectUri != f["redirect_uri"])
                        {
                            ctx.Reply(400, new { error = "invalid_grant" });
                            return;
                        }
                        var verified = code.Challenge == null
                            ? s.ClientSecretMatches(clientId, f["client_secret"])
                            : f["code_verifier"] != null && code.Challenge == (code.Method == "S256" ? S256(f["code_verifier"]) : f["code_verifier"]);
                        if (!verified)
                        {
                            if (code.Challenge == null) InvalidClient(ctx);
                            else ctx.Reply(400, new { error = "invalid_grant" });
                            return;
                        }
                        grant = new Grant { User = code.User, ClientId = clientId, Scope = code.Scope };
                        break;
                    case "refresh_token":
                        if (!refreshTokens.TryRemove(f["refresh_token"] ?? "", out var old) || old.ClientId != clientId)
                        {
                            ctx.Reply(400, new { error = "invalid_grant" });
                            return;
                        }
                        grant = new Grant { User = old.User, ClientId = clientId, Scope = old.Scope };
                        break;
                    case "signin_token":
                        if (!s.ClientSecretMatches(clientId, f["client_secret"]))
                        {
                            InvalidClient(ctx);
                            return;
                        }
                        if (!signInTokens.TryRemove(f["signin_token"] ?? "", out var signedIn))
                        {
                            ctx.Reply(400, new { error = "invalid_grant" });
                            return;
                        }
                        grant = new Grant { User = signedIn, ClientId = clientId };
                        break;
                    default:
                        ctx.Reply(400, new { error = "unsupported_grant_type" });
                        return;
                }
                grant.Scope = grant.Scope ?? f["scope"];
                var accessToken = s.IssueAccessToken(grant);
                string refresh = null;
                if (grant.User != null && f["grant_type"] != "client_credentials")
                {
                    refresh = Guid.NewGuid().ToString("N");
                    refreshTokens[refresh] = grant;
                }
                ctx.Reply(200, new Dictionary<string, object>
                {
                    ["access_token"] = accessToken,
                    ["refresh_token"] = refresh,
                    ["scope"] = grant.Scope?.Replace(',', ' '),
                    ["expires_in"] = s.TokenLifetimeSeconds,
                    ["token_type"] = "Bearer",
                });
            };
            s.Route("POST", Legacy + "Token", token, anonymous: true);
            s.Route("POST", "/oauth/token", token, anonymous: true);

            // A person signing in through the browser: answers with a redirect that carries the code.
            Action<Ctx> authorize = ctx =>
            {
                var q = ctx.Query;
                var user = s.FindUserByEmail(q["username"]);
                if (user == null || user.Password != q["password"])
                {
                    ctx.Reply(401, new { error = "access_denied" });
                    return;
                }
                var code = Guid.NewGuid().ToString("N");
                codes[code] = new Code
                {
                    User = user, ClientId = q["client_id"], RedirectUri = q["redirect_uri"], Scope = q["scope"],
                    Challenge = q["code_challenge"], Method = q["code_challenge_method"] ?? "plain",
                };
                ctx.OutHeaders["Location"] = q["redirect_uri"] + (q["redirect_uri"].Contains("?") ? "&" : "?") + "code=" + code;
                ctx.Reply(302);
            };
            s.Route("GET", Legacy + "Authorize", authorize, anonymous: true);
            s.Route("GET", "/authorize", authorize, anonymous: true);

            s.Route("POST", Legacy + "Validate", ctx =>
            {
                var f = ctx.Form;
                var accessToken = f["access_token"];
                if (!s.ClientSecretMatches(f["client_id"], f["client_secret"], accessToken))
                    ctx.Reply(200, new { error = "invalid_client" });
                else if (s.FindGrant(accessToken ?? "") == null)
                    ctx.Reply(200, new { error = "invalid_token" });
                else
                    ctx.Reply(200, new { valid = true });
            }, anonymous: true);

            s.Route("POST", Legacy + "SignInToken", ctx =>
            {
                if (ctx.Grant.User == null)
                {
                    ctx.Reply(403, new { message = "A sign-in token needs a user." });
                    return;
                }
                var value = Guid.NewGuid().ToString("N");
                signInTokens[value] = ctx.Grant.User;
                ctx.Reply(200, new { Token = value, Expiration = DateTime.UtcNow.AddMinutes(5) });
            });
        }

        static void InvalidClient(Ctx ctx) => ctx.Reply(401, new { error = "invalid_client" });

        static string S256(string verifier)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(verifier))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
