/*
 * Turns the per-operation results of an alignment run (scope box, main view alignment, alternate
 * view alignment and title alignment) into one flat list of per-view error and warning reports.
 * Callers set ReferenceView and TargetViews, then call GenerateAlignFailureReports, which matches
 * each failed result's Value (the id it names) against the target views and drops any result it cannot match.
 * Failures that blame the reference itself are attached to ReferenceView instead. A static table
 * maps error codes to user-facing text for CreateFailureAlignReport. Targets that the alternate
 * alignment aligned become warnings through CreateAlignModeWarningReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Revit.Revit;
using AlneNex.One.ViewAligner.Data.Models;
using AlneNex.One.ViewAligner.Interfaces;
using AlneNex.Revit.SheetsAndViews;
using AlneNex.Revit.SheetsAndViews.Errors;
using AlneNex.Revit.SheetsAndViews.Results;
using ErrorCode = AlneNex.Revit.SheetsAndViews.Errors.ErrorCode;
using ReportStates = AlneNex.One.Commons.Enums.ReportStates;

namespace Support
{
    internal class AlignReportGenerator
    {
        /// <summary>
        /// Filled once by the static constructor; codes missing from it fall back to a generic
        /// message in CreateFailureAlignReport.
        /// </summary>
        private static readonly Dictionary<ErrorCode, string> errorMessages;

        /// <summary>
        /// Reports for errors that blame the reference view, not a target, are attached to this
        /// view.
        /// </summary>
        private AlneNex.One.ViewAligner.Data.Models.ViewInfo referenceView;

        /// <summary>
        /// Must be set before GenerateAlignFailureReports, because a null list makes the LINQ calls
        /// there throw ArgumentNullException.
        /// </summary>
        private List<AlneNex.One.ViewAligner.Data.Models.ViewInfo> targetViews;

        public AlneNex.One.ViewAligner.Data.Models.ViewInfo ReferenceView
        {
            get
            {
                return referenceView;
            }
            set
            {
                referenceView = value;
            }
        }

        public List<AlneNex.One.ViewAligner.Data.Models.ViewInfo> TargetViews
        {
            get
            {
                return targetViews;
            }
            set
            {
                targetViews = value;
            }
        }

        /// <summary>
        /// Reports come out in a fixed order: scope box, main alignment, alternate alignment,
        /// title, then warnings. A null result list counts as empty, and a result whose
        /// Value names no target view adds nothing.
        /// </summary>
        public IEnumerable<AlneNex.One.ViewAligner.Services.AlignReport> GenerateAlignFailureReports(OperationResultList<long> applyScopeBoxResults, OperationResultList<long> mainAlignViewResults, OperationResultList<long> alternateAlignViewResults, OperationResultList<long> alignViewTitleResults)
        {
            // Keeps only the first view for each Id, so duplicate Ids cannot make this lookup
            // throw; only the scope-box loop uses it.
            Dictionary<long, AlneNex.One.ViewAligner.Data.Models.ViewInfo> viewsLookupMap = TargetViews
                .GroupBy((AlneNex.One.ViewAligner.Data.Models.ViewInfo v) => v.Id)
                .Select(g => g.First())
                .ToDictionary(
                    (AlneNex.One.ViewAligner.Data.Models.ViewInfo v) => v.Id, 
                    (AlneNex.One.ViewAligner.Data.Models.ViewInfo v) => v);

            // Like the lookup above, this keeps only the first view for each Id; the other
            // four loops use this map.
            Dictionary<long, AlneNex.One.ViewAligner.Data.Models.ViewInfo> dictionary2 = TargetViews
                .GroupBy((AlneNex.One.ViewAligner.Data.Models.ViewInfo v) => v.Id)
                .Select(g => g.First())
                .ToDictionary((AlneNex.One.ViewAligner.Data.Models.ViewInfo v) => v.Id, (AlneNex.One.ViewAligner.Data.Models.ViewInfo v) => v);

            // Only the failures of each result list are read, and a null list becomes empty,
            // so the loops below need no null checks.
            IReadOnlyCollection<OperationResult<long>> iReadOnlyCollection = applyScopeBoxResults?.Failures;
            if (iReadOnlyCollection == null)
            {
                iReadOnlyCollection = Array.Empty<OperationResult<long>>();
            }

            IReadOnlyCollection<OperationResult<long>> iReadOnlyCollection2 = mainAlignViewResults?.Failures;
            if (iReadOnlyCollection2 == null)
            {
                iReadOnlyCollection2 = Array.Empty<OperationResult<long>>();
            }
            IReadOnlyCollection<OperationResult<long>> readOnlyCollection = iReadOnlyCollection2;
            IReadOnlyCollection<OperationResult<long>> iReadOnlyCollection3 = alternateAlignViewResults?.Failures;
            if (iReadOnlyCollection3 == null)
            {
                iReadOnlyCollection3 = Array.Empty<OperationResult<long>>();
            }
            IReadOnlyCollection<OperationResult<long>> readOnlyCollection2 = iReadOnlyCollection3;
            IReadOnlyCollection<OperationResult<long>> iReadOnlyCollection4 = alignViewTitleResults?.Failures;
            if (iReadOnlyCollection4 == null)
            {
                iReadOnlyCollection4 = Array.Empty<OperationResult<long>>();
            }
            IReadOnlyCollection<OperationResult<long>> readOnlyCollection3 = iReadOnlyCollection4;
            List<AlneNex.One.ViewAligner.Services.AlignReport> list2 = new List<AlneNex.One.ViewAligner.Services.AlignReport>();
            // For scope-box results, an invalid-reference code is reported against ReferenceView;
            // any other code needs a matching target. For example, ScopeBox_NotSet with
            // Value 42 yields a report for the target with Id 42, or nothing if there is
            // no such target.
            using (IEnumerator<OperationResult<long>> enumerator = iReadOnlyCollection.GetEnumerator())
            {
                AlneNex.One.ViewAligner.Data.Models.ViewInfo value3;
                while (enumerator.MoveNext())
                {
                    OperationResult<long> current = enumerator.Current;
                    AlneNex.One.ViewAligner.Data.Models.ViewInfo value;
                    if (current.Error.Code == ErrorCode.ScopeBox_InvalidReference)
                    {
                        value = ReferenceView;
                    }
                    else
                    {
                        if (!viewsLookupMap.TryGetValue(current.Value, out value3))
                        {
                            continue;
                        }

                        value = value3;
                    }

                    list2.Add(CreateFailureAlignReport(value, current.Error.Code));
                }
            }

            // Main alignment results are matched by id only and have no reference-view case.
            using (IEnumerator<OperationResult<long>> enumerator = readOnlyCollection.GetEnumerator())
            {
                AlneNex.One.ViewAligner.Data.Models.ViewInfo value4;
                while (enumerator.MoveNext())
                {
                    OperationResult<long> current2 = enumerator.Current;
                    if (dictionary2.TryGetValue(current2.Value, out value4))
                    {
                        list2.Add(CreateFailureAlignReport(value4, current2.Error.Code));
                    }
                }
            }

            // Alternate alignment results are handled exactly like the main ones.
            using (IEnumerator<OperationResult<long>> enumerator = readOnlyCollection2.GetEnumerator())
            {
                AlneNex.One.ViewAligner.Data.Models.ViewInfo value5;
                while (enumerator.MoveNext())
                {
                    OperationResult<long> current3 = enumerator.Current;
                    if (dictionary2.TryGetValue(current3.Value, out value5))
                    {
                        list2.Add(CreateFailureAlignReport(value5, current3.Error.Code));
                    }
                }
            }

            // Title results follow the scope-box pattern, with AlignTitle_InvalidReference as the
            // code blamed on the reference view.
            using (IEnumerator<OperationResult<long>> enumerator = readOnlyCollection3.GetEnumerator())
            {
                AlneNex.One.ViewAligner.Data.Models.ViewInfo value6;
                while (enumerator.MoveNext())
                {
                    OperationResult<long> current4 = enumerator.Current;
                    AlneNex.One.ViewAligner.Data.Models.ViewInfo value2;
                    if (current4.Error.Code == ErrorCode.AlignTitle_InvalidReference)
                    {
                        value2 = ReferenceView;
                    }
                    else
                    {
                        if (!dictionary2.TryGetValue(current4.Value, out value6))
                        {
                            continue;
                        }

                        value2 = value6;
                    }

                    list2.Add(CreateFailureAlignReport(value2, current4.Error.Code));
                }
            }

            // Each alternate result that succeeded (a target aligned in the other mode, after the
            // chosen mode's error) adds one warning for the target it names; unknown views are
            // skipped.
            if (alternateAlignViewResults != null &&
                alternateAlignViewResults.Successes.Any())
            {
                using IEnumerator<OperationResult<long>> enumerator = alternateAlignViewResults.Successes.GetEnumerator();
                AlneNex.One.ViewAligner.Data.Models.ViewInfo value7;
                while (enumerator.MoveNext())
                {
                    OperationResult<long> current5 = enumerator.Current;
                    if (dictionary2.TryGetValue(current5.Value, out value7))
                    {
                        list2.Add(CreateAlignModeWarningReport(value7));
                    }
                }
            }

            // When nothing failed this list is empty, not null.
            return list2;
        }

        /// <summary>
        /// Builds an Error report and takes its text from errorMessages. For example,
        /// ScopeBox_Exception gives "Align Error: Scope Box", while a code missing from the table
        /// keeps "Unknown error occurred.".
        /// </summary>
        public static AlneNex.One.ViewAligner.Services.AlignReport CreateFailureAlignReport(AlneNex.One.ViewAligner.Data.Models.ViewInfo targetView, ErrorCode errorCode)
        {
            string value = "Unknown error occurred.";
            if (errorMessages.TryGetValue(errorCode, out var value2))
            {
                value = value2;
            }

            AlneNex.One.ViewAligner.Services.AlignReport report = new AlneNex.One.ViewAligner.Services.AlignReport();
            report.ElementName = targetView.Name;
            report.ElementUniqueId = targetView.UniqueId;
            report.ReportState = ReportStates.Error;
            report.Message = value;
            return report;
        }

        /// <summary>
        /// Unlike a failure report, this report has Warning state and the same fixed message,
        /// whatever error caused it.
        /// </summary>
        public static AlneNex.One.ViewAligner.Services.AlignReport CreateAlignModeWarningReport(AlneNex.One.ViewAligner.Data.Models.ViewInfo viewInfo)
        {
            AlneNex.One.ViewAligner.Services.AlignReport report = new AlneNex.One.ViewAligner.Services.AlignReport();
            report.ElementName = viewInfo.Name;
            report.ElementUniqueId = viewInfo.UniqueId;
            report.ReportState = ReportStates.Warning;
            report.Message = "Please be informed, Views may have diffrent alignment modes and might not be properly aligned. If this does not suit your needs, please contact us so we can get a solution for this issue.";
            return report;
        }

        /// <summary>
        /// Runs once before errorMessages is first used; Add throws on a repeated key, so each code
        /// can appear here only once.
        /// </summary>
        static AlignReportGenerator()
        {
            Dictionary<ErrorCode, string> dictionary = new Dictionary<ErrorCode, string>();
            dictionary.Add(ErrorCode.ScopeBox_InvalidReference, "The reference view is not valid. It might have been deleted or moved.");
            dictionary.Add(ErrorCode.ScopeBox_ReadOnly, "Found a view with a readonly scope box parameter.");
            dictionary.Add(ErrorCode.ScopeBox_NotSet, "A view has None/Not Set assigned to it.");
            dictionary.Add(ErrorCode.ScopeBox_NotApplicable, "A view has a not applicable scope box.");
            dictionary.Add(ErrorCode.ScopeBox_Exception, "Align Error: Scope Box");
            dictionary.Add(ErrorCode.AlignView_Exception, "Align Error: Align view.");
            dictionary.Add(ErrorCode.AlignTitle_InvalidReference, "Align Error: The reference view is not valid. It might have been deleted or moved.");
            dictionary.Add(ErrorCode.AlignTitle_Exception, "Align Error: Align Titles.");
            dictionary.Add(ErrorCode.AlignTitle_NotApplicable, "Align Error: Align Titles does not apply to one or more views due to their title positions not being the same as the reference.");
            errorMessages = dictionary;
        }
    }
}
