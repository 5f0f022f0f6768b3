/*
 * The rest of TransformParameterHandler: its shared instance and external event, the other names of
 * its family and parameter lists, the report rows of a transfer, the steps its Execute calls (make a
 * family parameter, set the new parameters' values per type, keep warnings quiet, load the edited
 * family back, bring the family list up to date) and the texts of its reports. Written from Execute
 * and its callers. The model window's list and the report window (WPF) are reached through methods
 * of their own, so Execute runs where WPF is not at hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.UI.Windows;
using AlneNex.One.ParaManager.ViewModels;

namespace Support
{
    internal partial class TransformParameterHandler
    {
        internal static TransformParameterHandler Instance
        {
            get
            {
                if (HandlerInstance == null)
                {
                    HandlerInstance = new TransformParameterHandler();
                    HandlerEvent = Autodesk.Revit.UI.ExternalEvent.Create(HandlerInstance);
                }
                return HandlerInstance;
            }
        }

        internal static ExternalEvent ExternalEvent
        {
            get
            {
                _ = Instance;
                return HandlerEvent;
            }
        }

        public List<FamilyInfo> Families
        {
            get => FamiliesToEdit;
            set => FamiliesToEdit = value;
        }

        public List<ParameterInfo> Parameters
        {
            get => ParametersToCreate;
            set => ParametersToCreate = value;
        }

        private static void AddReport(List<TransferReportInfo> reports, ParameterInfo parameter, string familyName, string message) =>
            reports.Add(new TransferReportInfo { ParameterName = parameter.Name, FamilyName = familyName, Description = message, ReportState = ReportStates.Error });

        private static void AddReport(List<TransferReportInfo> reports, ParameterInfo parameter, string familyName, Exception exception) =>
            AddReport(reports, parameter, familyName, exception.Message);

        private static void AddReport(List<TransferReportInfo> reports, string familyName, string message) =>
            reports.Add(new TransferReportInfo { FamilyName = familyName, Description = message, ReportState = ReportStates.Error });

        private static void AddSuccessReport(List<TransferReportInfo> reports, ParameterInfo parameter, string familyName, string message) =>
            reports.Add(new TransferReportInfo { ParameterName = parameter.Name, FamilyName = familyName, Description = message, ReportState = ReportStates.Successful });

        /// <summary>Brings the family list of the open model window up to date; false when there is none.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool UpdateModelWindowFamilies(Document doc)
        {
            var win = AlneNex.One.ParaManager.Globals.ModelWindow as ModelWindow;
            if (win != null)
            {
                FamilyStateUpdater.Update(win.TransformView.ItemsSource, doc);
            }
            return win != null;
        }

        /// <summary>The modal report window, owned by the current window.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowReports(List<TransferReportInfo> reports)
        {
            ReportsWindow windowReport = new ReportsWindow(reports.Cast<Report>().ToList().MapTo(), false);
            windowReport.Owner = AlneNex.One.ParaManager.Globals.ModelWindow;
            var result = windowReport.ShowDialog();
        }

        private static FamilyParameter CreateFamilyParameter(Document document, ParameterInfo parameter) => CreateParameterEventHandler.CreateFamilyParameter(document, parameter);

        /// <summary>Warnings raised while families are edited and loaded are dismissed, so the transfer runs without prompts.</summary>
        private static void FamilyUpdater_FailureHandler(object sender, FailuresProcessingEventArgs e)
        {
            var accessor = e.GetFailuresAccessor();
            foreach (var failure in accessor.GetFailureMessages())
            {
                if (failure.GetSeverity() == FailureSeverity.Warning)
                {
                    accessor.DeleteWarning(failure);
                }
            }
        }

        /// <summary>Instance values are set once, in the family's current type.</summary>
        private void SetValue_Instance(Document document, List<TransferReportInfo> reports, string familyName, int totalCount, ref int lastCount, Dictionary<FamilyParameter, ParameterInfo> parameters)
        {
            if (document.FamilyManager.CurrentType == null)
            {
                return;
            }
            foreach (var item in parameters)
            {
                ProgressChanged?.Invoke(totalCount == 0 ? 100 : Math.Min(100, lastCount * 100 / totalCount), familyName, string.Empty, item.Value.Name, UpdateStates.ToCreate);
                SetValue(document, reports, familyName, item.Key, item.Value);
            }
        }

        /// <summary>Type values are set in every type of the family.</summary>
        private void SetValue_Type(Document document, List<TransferReportInfo> reports, string familyName, int totalCount, int lastCount, Dictionary<FamilyParameter, ParameterInfo> parameters)
        {
            foreach (FamilyType familyType in document.FamilyManager.Types)
            {
                document.FamilyManager.CurrentType = familyType;
                ProgressChanged?.Invoke(totalCount == 0 ? 100 : Math.Min(100, lastCount * 100 / totalCount), familyName, familyType.Name, string.Empty, UpdateStates.UpdateType);
                foreach (var item in parameters)
                {
                    SetValue(document, reports, familyName, item.Key, item.Value);
                }
                lastCount++;
            }
        }

        private static void SetValue(Document document, List<TransferReportInfo> reports, string familyName, FamilyParameter parameter, ParameterInfo parameterInfo)
        {
            try
            {
                if (parameterInfo.HasFormula)
                {
                    document.FamilyManager.SetFormula(parameter, parameterInfo.Formula);
                }
                else if (!string.IsNullOrWhiteSpace(parameterInfo.Value))
                {
                    document.FamilyManager.SetValueString(parameter, parameterInfo.Value);
                }
            }
            catch (Exception ex)
            {
                AddReport(reports, parameterInfo, familyName, ex);
            }
        }
    }

    /// <summary>Loading an edited family back overwrites the project's family and its parameter values.</summary>
    internal sealed class FamilySaveOption : IFamilyLoadOptions
    {
        public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
        {
            overwriteParameterValues = true;
            return true;
        }

        public bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameterValues)
        {
            source = FamilySource.Family;
            overwriteParameterValues = true;
            return true;
        }
    }

    internal static class FamilyStateUpdater
    {
        /// <summary>Points each family entry at the document's family of its id, as the document now has it.</summary>
        internal static void Update(IEnumerable<FamilyInfo> families, Document document)
        {
            if (families == null)
            {
                return;
            }
            foreach (var family in families)
            {
                if (document.GetElement(new ElementId(family.ID)) is Family current)
                {
                    family.Family = current;
                }
            }
        }
    }

    internal partial class TransformParameterHandler
    {
        /// <summary>The transfer reports' texts, handed out from the parameter tool's language dictionary; a name it does not hold gives its own name.</summary>
        internal static class Resources
        {
            internal static string ParameterNotSelectedTo => nameof(ParameterNotSelectedTo) + " {0}";
            internal static string ParameterCreated => LangDictPM.ParameterCreationSuccess;
            internal static string ParameterNameAlreadyExists => LangDictPM.ParameterNameExists;
            internal static string ParameterAddedOnTarget => nameof(ParameterAddedOnTarget) + " {0}";
            internal static string ParametersUpdated => LangDictCommon.Completed;
        }
    }

    internal static class ReportListExtensions
    {
        /// <summary>The view model the reports window shows the transfer reports with.</summary>
        internal static ReportsViewModel MapTo(this List<Report> reports) => new ReportsViewModel(reports);
    }
}
