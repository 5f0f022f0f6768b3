/*
 * The name under which the section box tool registers itself and writes its log (the plugin name
 * its ribbon builder holds).
 */
namespace AlneNex.One.SectionBox;

public static class Groups
{
    public const string GroupName = "SectionBoxer";
}
