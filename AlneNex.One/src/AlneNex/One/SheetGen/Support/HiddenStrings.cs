/*
 * Members that gave texts no file holds (the placeholder sheet defaults, the refused renumbering
 * message, the source labels of the name builders). Each returns its own name.
 */
namespace Support;

internal static class Holder3123
{
    public static string bwwh() => nameof(bwwh);
}

internal static class gmy
{
    public static string bids() => nameof(bids);
}

internal static class dhk
{
    public static string bbiq() => nameof(bbiq);
}

internal static class SingletonHolder3944
{
    public static string ccms() => nameof(ccms);
}

internal static class Holder3610
{
    public static string ccre() => nameof(ccre);
}

internal static class Holder3482
{
    public static string GetLabel() => nameof(GetLabel);
}

internal static class InstanceHolder3875
{
    public static string GetLabel() => nameof(GetLabel);
}
