/*
 * Holds one static field, like the holders in Support.cs: the progress view model that the filter's
 * background load (UIProgressWindow) reports element collection to. It is null until some code
 * assigns it, and nothing does yet, so that collection runs without progress reports.
 */
namespace Support
{
	internal sealed class ProgressViewModelHolder
	{
		internal static AlneNex.One.OneFilter.ViewModels.ProgressViewModel ProgressViewModelInstance;
	}
}
