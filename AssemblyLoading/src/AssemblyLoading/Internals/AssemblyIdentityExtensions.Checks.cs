using System;
using System.Globalization;
using System.Linq;

namespace AssemblyLoading.Internals;

internal static partial class AssemblyIdentityExtensions
{
    private static bool MatchesName(IAssemblyIdentity identity, string name)
    {
        return string.Equals(identity.Name, name, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>An identity without a token matches any token.</summary>
    private static bool MatchesPublicKeyToken(IAssemblyIdentity identity, byte[] publicKeyToken)
    {
        return identity.PublicKeyToken == null || identity.PublicKeyToken.Length == 0 ||
               (publicKeyToken ?? Array.Empty<byte>()).SequenceEqual(identity.PublicKeyToken);
    }

    private static bool MatchesCulture(IAssemblyIdentity identity, CultureInfo culture)
    {
        return Equals(identity.Culture ?? CultureInfo.InvariantCulture, culture ?? CultureInfo.InvariantCulture);
    }
}
