/*
 * Contract that exposes a view model's LoginModel through a read-only property.
 */
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.ViewModels;

public interface ILoginViewModel
{
    public LoginModel Model { get; }
}
