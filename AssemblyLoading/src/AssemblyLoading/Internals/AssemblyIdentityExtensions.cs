/*
 * Compares an identity with a requested name, token and culture. All three checks must pass, and
 * evaluation stops at the first one that fails.
 */
using System.Globalization;

namespace AssemblyLoading.Internals;

internal static partial class AssemblyIdentityExtensions
{
    public static bool Matches(this IAssemblyIdentity identity, string name, byte[] publicKeyToken,
        CultureInfo culture)
    {
        return MatchesName(identity, name) && MatchesPublicKeyToken(identity, publicKeyToken) &&
               MatchesCulture(identity, culture);
    }
}
