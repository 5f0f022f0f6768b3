/*
 * Tells the licensing product code for a user and product: the configured product's code, and no
 * code (null) for any other product.
 */
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.Internal;

internal class LicenseService : ILicenseService
{
    private readonly Configuration _configuration;

    public LicenseService(Configuration configuration)
    {
        _configuration = configuration;
    }

    public string? GetProductCode(string userName, string productName)
    {
        return productName == _configuration.ProductName ? _configuration.ProductCode : null;
    }
}
