/*
 * Origin of a parameter: shared, project, built-in, or NA.
 */
namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels
{
    public enum ParamType
    {
        Shared,
        Project,
        Builtin,
        NA
    }
}
