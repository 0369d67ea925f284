/*
 * Creates an activation key conveyor and calls its Init with the product, user profile and HTTP
 * client factory before returning it.
 */
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl.KeyConveyor
{
    static class Factory
    {
        public static IKeyConveyor GetKeyConveyor(ProductData product, UserProfile profile, IHttpClientFactory httpClientFactory)
        {
            var keyConveyor = new ActivationKeyConveyor();
            // Init runs before the return, so callers receive an already-initialized conveyor.
            keyConveyor.Init(product, profile, httpClientFactory);
            return keyConveyor;
        }            
    }
}
