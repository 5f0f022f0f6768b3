/*
 * Maps each Source value to its display label; any value outside the five listed gets an empty
 * string.
 */
namespace AlneNex.One.OneParameter.Enums;
public static class SourceExtensions
{
    public static string GetDisplayName(this Source source)
    {
        return source switch
        {
            Source.BuiltIn => "Built-in",
            Source.Family => "Family",
            Source.Project => "Project",
            Source.SharedFamily => "Shared Family",
            Source.SharedProject => "Shared Project",
            _ => string.Empty
        };
    }
}
