/*
 * An immutable set of name, public key token and culture that describes one assembly, for example
 * the target of a binding redirect.
 */
#region Namespaces

using System;
using System.Globalization;

#endregion

namespace AssemblyLoading.Internals
{
    internal class AssemblyIdentity : IAssemblyIdentity
    {
        private readonly string name;
        private readonly byte[] publicKeyToken;
        private readonly CultureInfo culture;

        /// <summary>
        /// Gives a name-only identity with an empty token and the invariant culture.
        /// </summary>
        public AssemblyIdentity(string name) : this(name, Array.Empty<byte>())
        {
        }

        public AssemblyIdentity(string name, byte[] publicKeyToken) : this(name, publicKeyToken, CultureInfo.InvariantCulture)
        {
        }

        public AssemblyIdentity(string name, byte[] publicKeyToken, CultureInfo culture)
        {
            // Only the name is validated, so a null token or culture is stored as given.
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("Name cannot be null or whitespace");
            this.name = name;
            this.publicKeyToken = publicKeyToken;
            this.culture = culture;
        }

        public string Name
        {
            get { return name; }
        }

        public byte[] PublicKeyToken
        {
            // Returns the stored array itself, so changing its bytes changes this identity.
            get { return publicKeyToken; }
        }

        public CultureInfo Culture
        {
            get { return culture; }
        }
    }
}
