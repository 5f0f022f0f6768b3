/*
 * Common contract for objects that subscribe an add-in's resolve handler to the process-wide
 * AssemblyResolve event.
 */
namespace AssemblyLoading.Internals
{
    internal interface IResolverInitializer
    {
        void Init();
    }
}
