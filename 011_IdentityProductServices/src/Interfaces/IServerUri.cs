using System;

namespace Identity.Product.Services.Interfaces
{
    public interface IServerUri
    {
        Uri GetUri(ServerEnum server);

        Uri GetServerUriFromSettings();
    }
}
