/*
 * Formats the parameter reports use, under the namespace their rows name. Written from its caller.
 */
namespace AlneNex.One.Commons.Config
{
    public static class CoreSetting
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
    }
}
