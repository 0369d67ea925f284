using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using ObsaDex.CloudServices.Api.OAuth;

namespace Identity.Product.Services.Impl
{
    public sealed class JwtToModelTokenConverter : IJwtToModelTokenConverter
    {
        public Token Convert(ObsaDexAccessToken token)
        {
            if (token == null)
            {
                return new Token();
            }

            bool.TryParse(token.IsActivated, out var isActivated);
            return new Token
            {
                AccessToken = token.AccessToken,
                RefreshToken = token.RefreshToken,
                CreationTime = token.CreationTime,
                ExpiresIn = token.ExpiresIn,
                Scope = token.Scope,
                TokenType = token.TokenType,
                ObsaDexId = token.ObsadexId,
                IsActivated = isActivated
            };
        }
    }
}
