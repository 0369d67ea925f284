/*
 * Reports whether an SDK version equals any value in a product's history; a null product or
 * history gives false.
 */
namespace Identity.Product.Services.Migration
{
    using Model;
    using System;
    using System.Linq;

    static class ProductHistory
    {
        public static bool IsReleasedVersion(ProductData product, Version sdkVersion)
        {
            return product?.ProductHistory?.Any(rec => rec.Value == sdkVersion) == true;
        }
    }
}
