/*
 * A column of an imported sheet workbook: its header text and position. Headers of project
 * information parameters carry the project information prefix.
 */
namespace AlneNex.One.SheetGen.Helpers.Excel;

public class ColumnInfo
{
    public const string ProjectInformationPrefix = "PI: ";

    public ColumnInfo(string header, int index)
    {
        Header = header ?? string.Empty;
        Index = index;
    }

    public string Header { get; }

    public int Index { get; }

    public bool IsProjectInformation() => Header.StartsWith(ProjectInformationPrefix);

    /// <summary>
    /// The header without the project information prefix.
    /// </summary>
    public string GetColumnLabel() => IsProjectInformation() ? Header.Substring(ProjectInformationPrefix.Length) : Header;
}
