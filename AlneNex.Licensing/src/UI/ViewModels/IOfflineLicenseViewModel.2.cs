/*
 * Contract that exposes a view model's OfflineLicenseModel through a read-only property.
 */
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.ViewModels;

public interface IOfflineLicenseViewModel
{
    public OfflineLicenseModel Model { get; }
}
