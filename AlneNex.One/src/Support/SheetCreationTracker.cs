/*
 * Times three phases of a sheet-generation run and writes them to a CSV report. Each phase gets a
 * fresh StepTracker when its Start method is called, and the Track and Stop methods do nothing
 * while that tracker is still null. ExportLoggedData sums each tracker's step values and converts
 * them to seconds. It then writes a summary block, a per-phase table and one row per recorded
 * creation step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AlneNex.One.SheetGen;

namespace Support;

internal partial class SheetCreationTracker
{
    /// <summary>
    /// These two flags are only echoed into the report header, and timing does not depend on them.
    /// </summary>
    private readonly bool _directDuplicateEnabled;
    private readonly bool _applyingTemplateEnabled;
    private StepTracker _initTracker;
    private StepTracker _createTracker;
    private StepTracker _repositionTracker;

    public SheetCreationTracker(bool directDuplicateEnabled, bool applyingTemplateEnabled)
    {
        _directDuplicateEnabled = directDuplicateEnabled;
        _applyingTemplateEnabled = applyingTemplateEnabled;
    }

    public void StartTrackingInitProcess()
    {
        _initTracker = StepTracker.StartNewTracker();
    }

    public void StopTrackingInitProcess()
    {
        if (_initTracker == null)
        {
            return;
        }

        _initTracker.LogElapsedTime("Initialization");
        _initTracker.Stop();
    }

    public void StartTrackingCreateProcess()
    {
        _createTracker = StepTracker.StartNewTracker();
    }

    public void TrackCreateProcess(SheetCreationResult<SheetInfo> createResult)
    {
        // The label joins sheet number, creation method and success with commas, so it fills the
        // first three columns of the per-sheet table.
        _createTracker?.LogElapsedTime($"{createResult.SheetModel.SheetNumber},{createResult.CreationMethod},{createResult.IsSuccess}");
    }

    public void StopTrackingCreateProcess()
    {
        _createTracker?.Stop();
    }

    public void StartTrackingRepositionProcess()
    {
        _repositionTracker = StepTracker.StartNewTracker();
    }

    public void StopTrackingRepositionProcess()
    {
        if (_repositionTracker == null)
        {
            return;
        }

        _repositionTracker?.LogElapsedTime("Repositioning Views After Template Reset");
        _repositionTracker?.Stop();
    }

    public void ExportLoggedData(string fileName)
    {
        string filePath = GetExportFilePath(fileName);

        // Step values are divided by 1000, so they are treated as milliseconds, and a tracker that
        // was never started contributes 0 s.
        double initSeconds = (_initTracker?.OperationTimes.Sum(step => step.Value) ?? 0d) / 1000d;
        double createSeconds = (_createTracker?.OperationTimes.Sum(step => step.Value) ?? 0d) / 1000d;
        double repositionSeconds = (_repositionTracker?.OperationTimes.Sum(step => step.Value) ?? 0d) / 1000d;
        double totalSeconds = initSeconds + createSeconds + repositionSeconds;
        // The sheet count is the number of creation steps, and it is passed as the count to every
        // per-sheet average.
        int sheetCount = _createTracker?.OperationTimes.Count ?? 0;

        List<string> lines = new List<string>
        {
            $"Apply Template Visibility Optimization: {_applyingTemplateEnabled}",
            $"Use Api Sheet Duplication: {_directDuplicateEnabled}",
            $"Total time: {Math.Round(totalSeconds, 0)} s",
            $"Sheets: {sheetCount}",
            FormattableString.Invariant($"Avg time per sheet: {Math.Round(GetAverage(totalSeconds, sheetCount), 3)} s"),
            string.Empty,
            string.Empty
        };

        lines.AddRange(new[]
        {
            "Method Name,Total Time (s),Avg Time/Sheet (s), % of total time",
            FormattableString.Invariant($"Initialization,{Math.Round(initSeconds, 3)},{Math.Round(GetAverage(initSeconds, sheetCount), 3)},{Math.Round(initSeconds / totalSeconds * 100d, 2)}%"),
            FormattableString.Invariant($"Sheet Creation,{Math.Round(createSeconds, 3)},{Math.Round(GetAverage(createSeconds, sheetCount), 3)},{Math.Round(createSeconds / totalSeconds * 100d, 2)}%"),
            FormattableString.Invariant($"View Repositioning,{Math.Round(repositionSeconds, 3)},{Math.Round(GetAverage(repositionSeconds, sheetCount), 3)},{Math.Round(repositionSeconds / totalSeconds * 100d, 2)}%"),
            string.Empty,
            string.Empty
        });

        lines.Add("Sheet Number,Creation Method,Is Success,Time (s)");

        // Each step row ends with its time in seconds rounded to 3 places, so 1534 becomes 1.534.
        // With no creation tracker, only the headers are written.
        IEnumerable<string> stepLines = _createTracker?.OperationTimes
            .Select(step => string.Join(",", step.Description, Math.Round(step.Value / 1000d, 3).ToString(CultureInfo.InvariantCulture)))
            ?? Array.Empty<string>();

        lines = lines.Concat(stepLines).ToList();

        // The .csv extension is appended to the path, and an existing file with that name is
        // overwritten.
        File.WriteAllLines(filePath + ".csv", lines);
    }
}
