using System;
using AccountController;
using Identity.Product.Services;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Impl.ServerUri;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Xunit;

namespace Identity.Product.Services.Tests
{
    public class PkceAndVersionTests
    {
        [Fact]
        public void PkcePairIsA43CharVerifierAndItsS256Challenge()
        {
            var pkce = new PkceGenerator();
            var verifier = pkce.GetCodeVerifier();
            Assert.Matches("^[A-Za-z0-9_-]{43}$", verifier);
            Assert.NotEqual(verifier, new PkceGenerator().GetCodeVerifier());
            Assert.Equal("E9Melhoa2OwvFrEMTJguCHaoeK1t8URWbuGJSstw-cM", pkce.GetCodeChallenge("dBjftJeZ4CVP-mB92K27uhbUJU1p1r_wW1gFWFOEjXk"));
            Assert.Equal(pkce.CurrentCodeChallenge, pkce.GetCodeChallenge("dBjftJeZ4CVP-mB92K27uhbUJU1p1r_wW1gFWFOEjXk"));
        }

        [Theory]
        [InlineData(ServerEnum.Live, "https://profile.cloud.vendor.example/", "https://signin.cloud.vendor.example/oauth/token")]
        [InlineData(ServerEnum.Stage, "https://profile.cloud.stage.vendor.example/", "https://signin.cloud.stage.vendor.example/oauth/token")]
        [InlineData(ServerEnum.Development, "https://profile.cloud.dev.vendor.example/", "https://signin.cloud.dev.vendor.example/oauth/token")]
        public void ServerUriFollowsTheServerSetting(ServerEnum server, string profile, string signin)
        {
            var saved = Settings.Server;
            try
            {
                Settings.Server = server;
                Assert.Equal(profile, MyAccount.Instance.GetServerUriFromSettings().AbsoluteUri);
                Assert.Equal(signin, OAuthObjectFactory.OAuthClientConfig(new OAuth2Credentials()).TokenUrl.AbsoluteUri);
            }
            finally
            {
                Settings.Server = saved;
            }
        }

        [Theory]
        [InlineData("2.1", "2.0.9.9", true)]
        [InlineData("1.9", "2", false)]
        [InlineData("", "0.0.0.0", true)]
        public void MajorVersionGtEqComparesMajorsOnly(string a, string b, bool expected)
        {
            Assert.Equal(expected, Helpers.MajorVersionGtEq(a, b));
        }

        [Theory]
        [InlineData("1.0.8.13", "1.0.8.13.7", true)]
        [InlineData("1.2", "1.2.0.0", true)]
        [InlineData("1.10", "1.9", false)]
        public void VersionCompareNormalisesToFourParts(string v1, string v2, bool equal)
        {
            Assert.Equal(equal, Helpers.VersionCompare(v1, v2, (x, y) => x == y));
        }

        [Theory]
        [InlineData(3600, 0, false)]
        [InlineData(3600, 3541, true)]
        [InlineData(0, 0, true)]
        public void TokenExpiresAMinuteEarly(int expiresIn, int ageSeconds, bool expired)
        {
            var token = new Token { CreationTime = DateTime.Now.AddSeconds(-ageSeconds), ExpiresIn = expiresIn };
            Assert.Equal(expired, token.IsExpired);
        }
    }
}
