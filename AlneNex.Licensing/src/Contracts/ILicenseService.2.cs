/*
 * Contract that looks up a product code, possibly null, from optional user and product names.
 */
namespace AlneNex.Licensing.Contracts;

public interface ILicenseService
{
    string? GetProductCode(string? userName, string? productName);
}
