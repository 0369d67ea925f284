using Identity.Product.Services.Impl.ServerAccess;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using ObsaDex.CloudServices.Api.OAuth;

namespace Identity.Product.Services.Impl
{
    public sealed class JwtToModelTokenConverter : IJwtToModelTokenConverter
    {
        public Token Convert(ObsaDexAccessToken token)
        {
            return ObsaDexServer.Convert(token);
        }
    }
}
