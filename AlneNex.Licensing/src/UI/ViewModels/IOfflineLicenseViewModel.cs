/*
 * Offline licence view model contract, exposing only the OfflineLicenseModel its view works
 * against; the model is get-only here.
 */
using System.Runtime.CompilerServices;
using System.Windows;

using AlneNex.License.ErrorTemplate;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Extensions;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;

using Microsoft.Win32;

namespace AlneNex.Licensing.UI.ViewModels;

public interface IOfflineLicenseViewModel
{
    OfflineLicenseModel Model { get; }

}
