using System;

namespace Identity.Product.Services.Interfaces
{
    public interface IServerUri
    {
        Uri GetServerUriFromSettings();
    }
}
