/*
 * Keeps each sheet model's parameter list in step with a user's selection and with schedule data.
 * EnsureAndPopulate adds the selected parameters a sheet lacks, binding them to Revit parameters
 * read from the sheet's own element or else its template sheet. UpdateSheetParametersList then
 * drops unselected parameters and reorders the rest to follow the selection.
 * SyncParametersWithSchedules matches schedule rows to sheets by sheet number and writes cell text
 * into parameters named like the column, optionally renaming the sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.Revit.DataCollectors;
using Support;

namespace AlneNex.One.SheetGen.Services;

public class SheetParameterServiceBase<TSheet> : ISheetParameterService<TSheet> where TSheet : ISheetModel
{
    protected readonly Document Document;

    protected SheetParameterServiceBase(Document document)
    {
        Document = document;
    }

    public virtual void EnsureAndPopulate(TSheet sheet, IEnumerable<SelectionParameter> selectParameters)
    {
        // A sheet already created in the model supplies its own parameters; otherwise the template
        // sheet does, and if neither resolves the protected overload receives null.
        var viewSheet = Document.AsElement<ViewSheet>(sheet.SheetId)
                        ?? Document.AsElement<ViewSheet>(sheet.TemplateSheetId);
        EnsureAndPopulate(sheet, viewSheet, selectParameters);
    }

    public void EnsureAndPopulate(IEnumerable<TSheet> sheets, IEnumerable<SelectionParameter> selectParameters)
    {
        // Materialised once so a lazy selection isn't re-enumerated for every sheet.
        var parameters = selectParameters.ToList();
        foreach (var sheet in sheets)
            EnsureAndPopulate(sheet, parameters);
    }

    public void UpdateSheetParametersList(TSheet sheet, List<SelectionParameter> selectParameters)
    {
        // Iterates a copy because the loop removes from sheet.Parameters.
        foreach (var param in sheet.Parameters.ToList())
            if (!selectParameters.Contains(param.Parameter))
                sheet.Parameters.Remove(param);

        // Sorts by each parameter's index in the selection, matching on selection type and then on
        // name when ParameterId is -1 or on id otherwise; a parameter with no match gets -1 and
        // moves to the front, and equal keys keep their current order because OrderBy is stable.
        sheet.Parameters = sheet.Parameters
            .OrderBy(
                x => selectParameters.FindIndex
                (
                    item => item.Type == x.Parameter.Type &&
                            (x.Parameter.ParameterId == -1
                                ? x.Parameter.Name.Equals(item.Name)
                                : x.Parameter.ParameterId == item.ParameterId)))
            .ToList();
    }

    public void UpdateSheetParametersList(IEnumerable<TSheet> sheets, IEnumerable<SelectionParameter> selectParameters)
    {
        var parameters = selectParameters.ToList();
        foreach (var sheet in sheets)
            UpdateSheetParametersList(sheet, parameters);
    }


    public void SyncParametersWithSchedules(IEnumerable<TSheet> sheets, IEnumerable<long> scheduleIds,
        bool generateNames)
    {
        var elementIds = scheduleIds.ToHashSet();
        if (elementIds.Count == 0) return;
        var viewSchedules = Document.CollectElements<ViewSchedule>(vs => elementIds.Contains(vs.Id.Value)).ToList();
        // Sheets are keyed by number ignoring case, so a cell reading "a-101" finds sheet "A-101";
        // two sheets whose numbers differ only in case make ToDictionary throw ArgumentException.
        var sheetdByNumber = sheets.ToDictionary(v => v.SheetNumber, StringComparer.InvariantCultureIgnoreCase);
        foreach (var schedule in viewSchedules)
        {
            var definition = schedule.Definition;
            var fieldNames =
                definition.GetFieldOrder().Select(fieldId => definition.GetField(fieldId)
                    .GetName()).ToArray();

            // FindIndex gives -1 for a missing field: without a sheet-number field every row is
            // skipped, and without a name field no column triggers renaming.
            var sheetNumberIndex = Array.FindIndex(fieldNames, n => n.Equals(Constants.SheetNumber.Name));
            var nameIndex = Array.FindIndex(fieldNames, n => n.Equals(Constants.SheetName.Name));

            var sectionData = schedule.GetTableData().GetSectionData(SectionType.Body);
            var rows = sectionData.LastRowNumber;
            var headers = sectionData.LastColumnNumber;
            if (rows > 0)
            {
                for (var row = 0; row <= rows; ++row)
                {
                    var sheetNumber =
                        sheetNumberIndex >= 0 ? schedule.GetCellText(SectionType.Body, row, sheetNumberIndex) : string.Empty;
                    if (string.IsNullOrEmpty(sheetNumber))
                        continue;

                    if (!sheetdByNumber.TryGetValue(sheetNumber, out var keyValue))
                        continue;

                    for (var col = 0; col <= headers; ++col)
                    {
                        var name = fieldNames[col];
                        if (col == nameIndex)
                        {
                            // The discard only forces evaluation of the && expression, so RenameTo
                            // runs only when generateNames is true; the name column is never
                            // written to a parameter either way.
                            var _ = generateNames &&
                                    keyValue.RenameTo(schedule.GetCellText(SectionType.Body, row, col), false);
                            continue;
                        }

                        // Columns match parameters by exact, case-sensitive name; a column with no
                        // such parameter on the sheet is skipped.
                        var parameter = keyValue.Parameters.FirstOrDefault(p => p.Parameter.Name.Equals(name));
                        if (parameter == null) continue;
                        var stringValue = new ParameterStringValue();
                        stringValue.StringValue = schedule.GetCellText(SectionType.Body, row, col);
                        parameter.SetValue(stringValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parameters the sheet already has are left untouched, so repeated calls don't add duplicates.
    /// </summary>
    protected void EnsureAndPopulate(TSheet sheet, ViewSheet? template, IEnumerable<SelectionParameter> selectParameters)
    {
        var parameters = template == null ? new List<Parameter>() : template.GetParameters(false);
        Func<ParameterModel, Parameter> setter = parameters == null
            ? _ => default!
            : param => param.Find(parameters);
        foreach (var selectParameter in selectParameters)
            if (sheet.FindParameter(selectParameter,
                    selectParameter.Type == SelectionParameterType.ProjectInformation) == null)
            {
                ParameterModel parameter;
                if (selectParameter.Type != SelectionParameterType.ProjectInformation)
                {
                    parameter = selectParameter.ToParameter();
                    // Ordinary parameters start with an empty string value, while project
                    // information parameters get no initial value here.
                    parameter.SetValue(new ParameterStringValue { StringValue = string.Empty });
                }
                else
                {
                    parameter = selectParameter.ToProjectParameter();
                }

                sheet.AddParameter(parameter);
                parameter.SetRevitParameter(setter(parameter), selectParameter, template);
                // A value picked in the grid afterwards marks a row the document holds as changed,
                // so Apply writes it.
                parameter.OnValueChanged = _ =>
                {
                    if (sheet.UpdateState == UpdateStates.Updated)
                        sheet.UpdateState = UpdateStates.Modified;
                };
            }
    }
}
