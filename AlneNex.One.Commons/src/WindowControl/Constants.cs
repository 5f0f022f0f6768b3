/*
 * The product's name in its licensing and release addresses.
 */
namespace AlneNex.One.Commons.WindowControl
{
    public static class Constants
    {
        public const string licensingPrefix = "AlneNexOne";
    }
}
