/*
 * QuickViews severity, which adds Info at 2 and Critical at 3 to Error and Warning.
 */
namespace AlneNex.One.QuickViews.Helpers;

public enum ErrorType
{
    Error,
    Warning,
    Info,
    Critical
}
