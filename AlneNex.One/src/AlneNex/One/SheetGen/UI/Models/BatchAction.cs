/*
 * An entry of the action combo boxes of the sheet and view managers: its name, the command it
 * runs, and whether it is the resting first entry, a group header or a separator, which run
 * nothing.
 */
using System.Collections.Generic;
using System.Windows.Input;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen;

namespace AlneNex.One.UIBehaviours.Models;

public class BatchAction : ModelBase
{
    public const string SeparatorName = "---";

    public BatchAction()
    {
    }

    public BatchAction(string name, bool isGroupHeader = false)
    {
        Name = name;
        GroupHeader = isGroupHeader;
    }

    public string Name { get; set; }

    /// <summary>
    /// What the combo box shows: the label when one is set, else the name.
    /// </summary>
    public object Header => ActionLabel ?? Name;

    public string ActionLabel { get; set; }

    /// <summary>
    /// The name an action is matched by.
    /// </summary>
    public string ActionName => Name ?? ActionLabel;

    public int Order { get; set; }

    public ICommand Command { get; set; }

    public bool GroupHeader { get; set; }

    public bool IsSeparator() => Name == SeparatorName;

    public bool IsGroupHeader() => GroupHeader;

    /// <summary>
    /// The name without the spaces a list indents it with.
    /// </summary>
    public string Clean() => (Name ?? ActionLabel ?? string.Empty).Trim();

    /// <summary>
    /// The action list of the placeholder grid: the resting entry, then create and delete when
    /// creation is included, or rename, number and name when not.
    /// </summary>
    public static List<BatchAction> BuildList(bool includeCreation = true)
    {
        var list = new List<BatchAction> { new(Labels.Actions, true) };
        if (includeCreation)
        {
            list.Add(new BatchAction(Labels.CreateChecked));
            list.Add(new BatchAction(Labels.DeleteChecked));
        }
        else
        {
            list.Add(new BatchAction(Labels.Rename));
            list.Add(new BatchAction(Labels.BuildNumber));
            list.Add(new BatchAction(Labels.BuildName));
        }
        return list;
    }

    /// <summary>
    /// The Excel list: the resting entry, then import and export.
    /// </summary>
    public static List<BatchAction> BuildExportList() => new()
    {
        new BatchAction(Labels.Excel, true),
        new BatchAction(Labels.Import),
        new BatchAction(Labels.Export)
    };
}
