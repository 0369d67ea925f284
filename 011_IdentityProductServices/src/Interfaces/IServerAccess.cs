using System;
using System.Threading.Tasks;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Interfaces
{
    public interface IServerAccess
    {
        bool Available();

        Task<Token> GetTokenAsync(string authcode, Uri redirectUri, string codeVerifier);

        Task<Token> GetTokenAsync(UserProfile profile);

        Task<User> GetUserAsync(UserProfile profile);

        Task<Survey> GetSurveyAsync(ProductData product, UserProfile profile);

        Task<bool> SendSurveyAsync(ProductData product, UserProfile profile, bool optUserIntoEmailMarketing);

        void GetAccessToken(UserProfile profile);
    }
}
