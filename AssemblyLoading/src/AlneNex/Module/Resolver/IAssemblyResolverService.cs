/*
 * Contract an add-in uses to set up dependency resolution from its own type and name.
 */
using System;

namespace AlneNex.Module.Resolver;

public interface IAssemblyResolverService
{
    void Init();
    void Init(Type type, string pluginName);
}
