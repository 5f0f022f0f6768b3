/*
 * Fluent helper that registers each given redirect on a resolver and returns that same resolver
 * for chaining.
 */
using System;

namespace AssemblyLoading.Internals;

internal static class AssemblyResolverExtensions
{
    public static AssemblyResolver WithBindingRedirects(this AssemblyResolver resolver,
        params IBindingRedirect[] bindingRedirects)
    {
        if (resolver == null)
        {
            throw new ArgumentNullException(nameof(resolver));
        }

        // An empty argument list leaves the resolver unchanged. An explicitly passed null array
        // throws NullReferenceException in this loop.
        foreach (var redirect in bindingRedirects)
        {
            resolver.AddRedirectToReferenced(redirect);
        }

        return resolver;
    }
}
