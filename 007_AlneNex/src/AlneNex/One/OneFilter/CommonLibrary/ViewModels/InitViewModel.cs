/*
 * Records once per process that initialization has run; the flag is static, so every instance and
 * caller sees the same value.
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
