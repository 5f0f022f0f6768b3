using System;

namespace AssemblyLoading.Internals
{
    internal static partial class AppDomainExtensions
    {
        /// <summary>
        /// The added handlers come first, then the handlers that were already subscribed.
        /// </summary>
        private static ResolveEventHandler CombineHandlers(ResolveEventHandler existingHandler, ResolveEventHandler handlerToAdd)
        {
            return (ResolveEventHandler)Delegate.Combine(handlerToAdd, existingHandler);
        }
    }
}
