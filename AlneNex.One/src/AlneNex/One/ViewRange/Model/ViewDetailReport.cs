/*
 * Describes one report row with a view name, a description and a state. The Report attributes on
 * the two text properties tag each one with a label key, a number and star column sizing.
 */
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using System.Windows.Controls;

namespace AlneNex.One.ViewRange.Model;

public class ViewDetailReport : Report
{
    private string viewName;
    private string _description;
    private ReportStates _reportState;
    public ViewDetailReport()
    {
    }

    [Report("Report-ViewName", 1, DataGridLengthUnitType.Star)]
    public string ViewName
    {
        get => viewName;
        set => viewName = value;
    }

    [Report("Report-Description", 3, DataGridLengthUnitType.Star)]
    public string Description
    {
        get => _description;
        set => _description = value;
    }

    /// <summary>
    /// Overrides the base state with a plain backing field and adds no logic of its own.
    /// </summary>
    public override ReportStates ReportState
    {
        get => _reportState;
        set => _reportState = value;
    }
}
