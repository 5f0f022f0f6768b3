/*
 * Holds a private layout type name and a counter that starts at zero.
 */
namespace Support
{
    internal static class LegendStyles2
    {
       
        private static readonly string LegendLayoutTypeName = "LegendHeaderStyle";
        private static int LegendNumber = 0;
    }
}
