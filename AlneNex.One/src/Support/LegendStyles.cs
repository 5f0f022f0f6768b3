/*
 * Keeps the legend header style key and a running style index.
 */
namespace Support;

internal static class LegendStyles
{
    private static readonly string headerStyleKey = "LegendHeaderStyle";
    private static int styleIndex = 0;
}
