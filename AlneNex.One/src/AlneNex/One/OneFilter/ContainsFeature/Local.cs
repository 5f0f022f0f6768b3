/*
 * Texts of the Contains tab's labels and notices (written from its view model; the texts are not in
 * the files: each returns its own name).
 */
namespace AlneNex.One.OneFilter.ContainsFeature;

internal static class Local
{
    internal static string All => nameof(All);
    internal static string Containers => nameof(Containers);
    internal static string ElementsChecked => nameof(ElementsChecked);
    internal static string IsolateElements => nameof(IsolateElements);
    internal static string NoContentToSetParameter => nameof(NoContentToSetParameter);
    internal static string NoElementsSelected => nameof(NoElementsSelected);
    internal static string NoElementsToIsolate => nameof(NoElementsToIsolate);
    internal static string ResetTemporaryIsolation => nameof(ResetTemporaryIsolation);
    internal static string SomeElementsCannotBeIsolated => nameof(SomeElementsCannotBeIsolated);
}
