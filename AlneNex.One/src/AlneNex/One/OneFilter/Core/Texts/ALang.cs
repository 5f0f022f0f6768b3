/*
 * The yes/no texts of the filter tool's grids (written from their caller), whose texts the code
 * hides: each gives its own name.
 */
namespace AlneNex.One.OneFilter
{
    public static class ALang
    {
        public static string OZ_YES => nameof(OZ_YES);
        public static string OZ_NO => nameof(OZ_NO);
    }
}
