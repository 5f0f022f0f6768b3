/*
 * Returns the product code for a user and product, or null.
 */
namespace AlneNex.Licensing.Contracts;

public interface ILicenseService
{
    string? GetProductCode(string userName, string productName);
}
