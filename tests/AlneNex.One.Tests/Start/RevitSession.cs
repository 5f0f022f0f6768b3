using Xunit;

namespace AlneNex.One.Tests.Start;

/// <summary>
/// Tests that make a Revit stand-in session (ExternalEvent.Application, the ribbon and the loader's
/// host state are process-wide) run one at a time.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class RevitSession
{
    public const string Name = "Revit session";
}
