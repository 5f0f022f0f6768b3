/*
 * Holds a shared static value and a private 1e-06 tolerance.
 */
namespace Support;

internal static partial class GeometryConstants
{
    public static double SharedValue;

    private static readonly double epsilon = 1e-06;
}
