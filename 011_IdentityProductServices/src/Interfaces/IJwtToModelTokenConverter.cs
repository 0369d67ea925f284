using Identity.Product.Services.Model;
using ObsaDex.CloudServices.Api.OAuth;

namespace Identity.Product.Services.Interfaces
{
    public interface IJwtToModelTokenConverter
    {
        Token Convert(ObsaDexAccessToken token);
    }
}
