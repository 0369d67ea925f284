using System;
using System.Threading.Tasks;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Interfaces
{
    public interface IServerAccess
    {
        Task<Token> GetTokenAsync(string authcode, Uri redirectUri, string codeVerifier);

        Task<User> GetUserAsync(UserProfile profile);

        Task<Survey> GetSurveyAsync(ProductData product, UserProfile profile);
    }
}
