using System;
using System.IO;
using Identity.Product.Services.Model;
using Xunit;

namespace Identity.Product.Services.Tests
{
    public class ProfileCacheTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "idcache-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private ProductData Product(bool allowMigration = true)
        {
            var product = new ProductData { Name = "ObsaDex", ProfileCacheFolder = _folder, AllowCacheMigration = allowMigration };
            product.ProductHistory["2019.0"] = new Version(1, 0, 8, 13);
            product.ProductHistory["2020.0"] = new Version(1, 2, 0, 0);
            return product;
        }

        [Fact]
        public void WrittenProfileIsRestored()
        {
            var profile = new UserProfile { HasAccount = true, KeyPollingDisabled = true };
            profile.Token.AccessToken = "at";
            profile.Token.RefreshToken = "rt";
            profile.Token.ExpiresIn = 3600;
            profile.Token.ObsaDexId = "u-1";
            profile.User.EmailAddress = "a@b.example";
            profile.Survey.Name = "trial";
            profile.Survey.SurveyResponses.Add(new SurveyResponse { QuestionText = "q", AnswerText = "a" });
            ProfileCache.Write(profile, Product());

            var restored = new UserProfile();
            ProfileCache.Restore(restored, Product());

            Assert.Equal("rt", restored.Token.RefreshToken);
            Assert.Equal("u-1", restored.Token.ObsaDexId);
            Assert.Equal("a@b.example", restored.User.EmailAddress);
            Assert.True(restored.HasAccount);
            Assert.True(restored.KeyPollingDisabled);
            Assert.Equal("a", Assert.Single(restored.Survey.SurveyResponses).AnswerText);
        }

        private void WriteOriginalCache(string version)
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllText(Path.Combine(_folder, ProfileCache.GetCacheFilenamePrefix() + version),
                "<?xml version=\"1.0\"?><UserProfile><ObsaDexId>old-id</ObsaDexId><DisplayName>Old Name</DisplayName>" +
                "<IsActivated>true</IsActivated><HasAccount>true</HasAccount><Token><AccessToken>old-at</AccessToken>" +
                "<RefreshToken>old-rt</RefreshToken><ExpiresIn>3600</ExpiresIn></Token></UserProfile>");
        }

        [Fact]
        public void OldCacheIsMigratedWithKeyPollingBackOn()
        {
            WriteOriginalCache("1.0.8.13");
            var profile = new UserProfile { KeyPollingDisabled = true };

            ProfileCache.Restore(profile, Product());

            Assert.Equal("old-id", profile.Token.ObsaDexId);
            Assert.Equal("old-rt", profile.Token.RefreshToken);
            Assert.Equal("Old Name", profile.User.DisplayName);
            Assert.True(profile.Token.IsActivated);
            Assert.True(profile.HasAccount);
            Assert.False(profile.KeyPollingDisabled);
        }

        [Theory]
        [InlineData("1.0.8.13", false)]
        [InlineData("1.0.8.12", true)]
        public void NoMigrationWhenNotAllowedOrVersionNeverReleased(string version, bool allowMigration)
        {
            WriteOriginalCache(version);
            var profile = new UserProfile();

            ProfileCache.Restore(profile, Product(allowMigration));

            Assert.Null(profile.Token.ObsaDexId);
            Assert.False(profile.HasAccount);
        }

        [Fact]
        public void CurrentSnapshotRestoresNewerCaches()
        {
            var cached = new UserProfile { HasAccount = true };
            cached.Token.ObsaDexId = "new-id";
            ProfileCache.WriteAs(cached, Path.Combine(_folder, ProfileCache.GetCacheFilenamePrefix() + "1.2.0.0"));
            WriteOriginalCache("1.0.8.13");
            var profile = new UserProfile();

            ProfileCache.Restore(profile, Product());

            Assert.Equal("new-id", profile.Token.ObsaDexId);
        }
    }
}
