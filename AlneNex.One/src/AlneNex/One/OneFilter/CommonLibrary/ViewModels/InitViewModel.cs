/*
 * Records that the filter window's initialization has run and the window is still open: set when
 * its view model is built, cleared when the window closes. The flag is static, so every instance
 * and caller (the Selections Manager's pending selection) sees the same value.
 */
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.OneFilter.CommonLibrary.ViewModels;

/// <summary>
///     Aim of this is to contain somewhere the information that initialization action was done.
/// </summary>
public class InitViewModel : ViewModelBase
{
  private static bool _isInitialized;

  internal static bool IsInitialized
  {
    get => _isInitialized;

    set => _isInitialized = value;
  }
}
