/*
 * The filter rows' message asking whether to drop the rules whose parameter the newly chosen
 * elements no longer have (its text is held in hiding; the call stays as the code makes it).
 */
namespace Support;

internal static class ParameterMessages
{
    internal static string GetChangedParametersMessage() => nameof(GetChangedParametersMessage);
}
