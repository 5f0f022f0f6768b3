/*
 * Login view model contract, exposing only the LoginModel that its view works against.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Messaging;

 using AlneNex.License.ErrorTemplate;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Extensions;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Messages;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using AlneNex.Licensing.UI.Views;

namespace AlneNex.Licensing.UI.ViewModels;

public interface ILoginViewModel
{
    /// <summary>
    /// Get-only, so the model instance can't be swapped through this interface.
    /// </summary>
    LoginModel Model { get; }
}
