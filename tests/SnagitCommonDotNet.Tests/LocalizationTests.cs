using System.Globalization;
using System.Linq;
using SnagitBA.Localization;
using SnagitCommonDotNet.Localization;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    internal sealed class FixedCulture : ICultureRetriever
    {
        private readonly CultureInfo _culture;

        public FixedCulture(string name) => _culture = new CultureInfo(name);

        public CultureInfo GetLocalMachineCultureInfo() => _culture;

        public CultureInfo GetCurrentAppUICulture() => _culture;
    }

    public class LocalizationTests
    {
        [Fact]
        public void SupportedLanguagesAreTheSixProductLanguages()
        {
            var provider = Env.Container.Resolve<ISupportedLanguageProvider>();

            Assert.Equal(new[] { "en-US", "de-DE", "es-ES", "fr-FR", "ja-JP", "pt-BR" }, provider.GetSupportedLanguages().Select(x => x.Name));
            Assert.Equal("JPN", provider.GetTwoToThreeLetterCodeMapping("ja"));
            Assert.Equal(string.Empty, provider.GetTwoToThreeLetterCodeMapping("nl"));
            Assert.Equal(CultureInfo.CurrentUICulture, Env.Container.Resolve<ICultureRetriever>().GetCurrentAppUICulture());
        }

        [Theory]
        [InlineData("fra", "en-US", "fr-FR")]
        [InlineData("NLD", "es-MX", "es-ES")]
        [InlineData("NLD", "nl-NL", "en-US")]
        public void DefaultLanguageIsTheSelectedOneElseTheSystemsElseEnglish(string selected, string system, string expected)
        {
            var provider = new DefaultLanguageProvider(Env.Container.Resolve<ISupportedLanguageProvider>());

            Assert.Equal(expected, provider.GetDefaultSupportedLocalCulture(selected, new FixedCulture(system)).Name);
        }
    }
}
