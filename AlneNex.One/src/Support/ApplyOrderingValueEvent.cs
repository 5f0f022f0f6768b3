/*
 * Writes ordering values into the selected parameter of each instance, in list order, inside one
 * transaction. With a Numbering, the n-th instance gets the start value stepped n times, zero
 * padded like the start value, between prefix and suffix; when the numbering carries a rule, the
 * rule builds the text around that number instead, and a rule that restarts its count starts
 * again from the start value whenever the values of its reset parameters change from one instance
 * to the next. Without a Numbering each instance's pending edit is written. A value the parameter
 * refuses (read-only, or text in a whole-number parameter) leaves that element as it was and is
 * reported. After the commit the written instances take the values the model now holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.Models.Reports;
using AlneNex.One.ReOrdering.Core.Utils.Delegates;
using AlneNex.One.ReOrdering.Core.Utils.Messaging;

namespace Support;

internal sealed class ApplyOrderingValueEvent : ExternalEventInfo
{
    public ApplyOrderingValueEvent()
    {
        TransactionName = "ReOrdering_ApplyOrderingValue";
    }

    /// <summary>
    /// Raised after a commit that wrote at least one value.
    /// </summary>
    public event TaskFinishedHandler TaskFinished;

    /// <summary>
    /// Raised when nothing was written, so the caller only refreshes its view.
    /// </summary>
    public event TaskFinishedHandler FallbackTaskFinished;

    /// <summary>
    /// Raised with the instances whose values were written.
    /// </summary>
    public event ApplyFinishedHandler ApplyFinished;

    public List<Instance> Instances { get; set; } = new List<Instance>();

    public SequenceNumbering Numbering { get; set; }

    /// <summary>
    /// The window that owns messages about this request.
    /// </summary>
    public Window Window { get; set; }

    /// <summary>
    /// One row for each instance whose value was refused.
    /// </summary>
    public List<ReportInfo> Reports { get; } = new List<ReportInfo>();

    /// <summary>
    /// The value each instance is to receive, in list order.
    /// </summary>
    internal List<string> GetValues()
    {
        var values = new List<string>();
        long counter = 0;
        string previousResetKey = null;
        foreach (var instance in Instances)
        {
            if (Numbering is null)
            {
                values.Add(instance.SelectedParameter?.ModifiedValue ?? instance.SelectedParameter?.Value);
                continue;
            }

            var rule = Numbering.Rule;
            if (rule is { ResetCountOnParameterChange: true })
            {
                var resetKey = GetResetKey(rule, instance);
                if (previousResetKey != null && resetKey != previousResetKey) counter = 0;
                previousResetKey = resetKey;
            }

            var number = SequenceNumberFormatter.GetSequenceNumber(Numbering.StartValue, counter, Numbering.LeadingZero);
            values.Add(rule is null ? Numbering.Prefix + number + Numbering.Suffix : rule.BuildValueText(number, instance));
            counter += Numbering.Step;
        }

        return values;
    }

    public override void Execute(UIApplication app)
    {
        var values = GetValues();
        var written = new List<Instance>();
        var document = app.ActiveUIDocument.Document;
        using (var transaction = new Transaction(document, TransactionName))
        {
            transaction.Start();
            for (var i = 0; i < Instances.Count; i++)
            {
                var instance = Instances[i];
                var parameter = instance.SelectedParameter;
                if (parameter is null || parameter.IsReadOnly || !parameter.SetValue(values[i]))
                {
                    Report(instance, values[i]);
                    continue;
                }

                written.Add(instance);
            }

            IsSuccess = transaction.Commit() == TransactionStatus.Committed;
        }

        if (!IsSuccess) written.Clear();
        foreach (var instance in written)
        {
            instance.SelectedParameter.SaveValue(instance.SelectedParameter.ReadValue());
            instance.UpdateStates = UpdateStates.Existing;
        }

        ApplyFinished?.Invoke(written);
        if (written.Count > 0) TaskFinished?.Invoke();
        else FallbackTaskFinished?.Invoke();
    }

    private void Report(Instance instance, string value)
    {
        var report = new ReportInfo
        {
            Category = instance.CategoryName,
            ElementId = instance.Id.ToString(),
            Message = $"{instance.SelectedParameter?.Name}: {value}",
        };
        Reports.Add(report);
        EventAggregator.Instance.Publish<Report>(report, Context.ReportingService);
    }

    /// <summary>
    /// The values of the rule's reset parameters on the instance, joined with the unit separator.
    /// </summary>
    private static string GetResetKey(Rule rule, Instance instance)
    {
        return string.Join("\u001F", rule.ResetParameters.Select(reset =>
            instance.AllParameterInfoCollection.FirstOrDefault(p => reset.Matches(p.Id, p.Name))?.Value ?? string.Empty));
    }
}
