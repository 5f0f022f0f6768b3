using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AssemblyLoading.Internals
{
    internal sealed partial class AssemblyResolver
    {
        public void AddRedirectToReferenced(IBindingRedirect redirect)
        {
            if (redirect == null) throw new ArgumentNullException(nameof(redirect));
            redirects.Add(redirect);
        }

        /// <summary>Without a validator every name may be probed.</summary>
        private bool CanResolve(AssemblyName assemblyName)
        {
            return validator == null || validator.CanResolve(assemblyName);
        }

        /// <summary>A redirect applies to its identity at any version up to its old version.</summary>
        private bool TryGetRedirectToReferenced(string name, byte[] publicKeyToken, CultureInfo culture, Version version,
            out IBindingRedirect redirect)
        {
            redirect = redirects.FirstOrDefault(r => r.AssemblyIdentity.Matches(name, publicKeyToken, culture) &&
                                                     (version == null || r.OldVersion == null || version <= r.OldVersion));
            return redirect != null;
        }

        private bool TryGetAssemblyOrRedirectToReferenced(string path, Version version, CultureInfo culture,
            byte[] publicKeyToken, out Assembly resultAssembly)
        {
            resultAssembly = null;
            if (!File.Exists(path))
            {
                return false;
            }

            var candidate = AssemblyName.GetAssemblyName(path);
            if ((version != null && candidate.Version != version) ||
                !new AssemblyIdentity(candidate.Name, candidate.GetPublicKeyToken() ?? Array.Empty<byte>(), candidate.CultureInfo)
                    .Matches(candidate.Name, publicKeyToken, culture))
            {
                return false;
            }

            resultAssembly = Assembly.LoadFrom(path);
            return true;
        }
    }
}
