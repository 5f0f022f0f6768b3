/*
 * Contracts for the hide-in-views flow. A data service lists supported views and selected
 * elements, either from given ids or without arguments. A provider applies the settings and raises
 * TaskFinished (TaskCanceled when the run is cancelled), and a reporting service shows messages, exceptions or titled report lists.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Reports;

namespace AlneNex.One.HideInViews.Interfaces
{
    public delegate void TaskFinishedDelegate();

    public interface IDataService
    {
        List<ViewInfo> GetSupportedViews();

        List<ElementInfo> GetSelectedElements(ICollection<ElementId> elementIds);

        List<ElementInfo> GetSelectedElements();
    }

    public interface IHideInViewsProvider
    {
        event TaskFinishedDelegate TaskFinished;

        event TaskFinishedDelegate TaskCanceled;

        void Apply(HideInViewsSettings settings);
    }

    public interface IReportingService
    {
        void Report(string message);

        void Report(Exception ex);

        void Report(List<HideInViewsReport> reports, string title);
    }
}
