/*
 * Spreadsheet formats the suite handles; values start at 1, so a default 0 matches no member.
 */
namespace AlneNex.One.Commons.Enums
{
    public enum FileTypes
    {
        xlsx = 1,
        gsheet = 2,
        xlsm = 3
    }
}
