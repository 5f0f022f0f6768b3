/*
 * The hide request as a unit of work for the add-in's shared external event. When the host runs
 * it, it opens the progress window and, once the window is drawn, applies the settings to the
 * active document through ElementVisibilityService, one progress step per view. The views that
 * were skipped or failed then go to the reporting service as one titled list; an error is
 * reported instead. TaskFinished is raised at the end, TaskCanceled instead when the run was
 * cancelled (the service has then rolled the whole run back).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Data.Models.Enums;
using AlneNex.One.HideInViews.ExternalCommands;
using AlneNex.One.HideInViews.Interfaces;
using AlneNex.One.HideInViews.Reports;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.HideInViews.Services
{
    public class HideInViewsExternalEvent : ExternalEventInfo
    {
        private readonly IProgressWindowService _progressWindowService;
        private readonly IReportingService _reportingService;

        public HideInViewsExternalEvent(IProgressWindowService progressWindowService, IReportingService reportingService)
        {
            _progressWindowService = progressWindowService;
            _reportingService = reportingService;
            TransactionName = HideInViewsExternalCommand.PluginName;
        }

        public event TaskFinishedDelegate TaskFinished;

        public event TaskFinishedDelegate TaskCanceled;

        public HideInViewsSettings Settings { get; set; }

        public override void Execute(UIApplication app)
        {
            var service = new ElementVisibilityService(app.ActiveUIDocument.Document, TransactionName, Logger);
            List<ViewProcessResult> results = null;
            Exception error = null;
            var canceled = false;

            _progressWindowService.OnContentRendered = () =>
            {
                var processed = 0;
                try
                {
                    var token = _progressWindowService.CancellationToken?.Token ?? CancellationToken.None;
                    results = service.Apply(Settings, () => _progressWindowService.TrackProgress(++processed), token);
                    IsSuccess = true;
                }
                catch (OperationCanceledException)
                {
                    canceled = true;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    _progressWindowService.OnTaskCompleted();
                }
            };
            _progressWindowService.ShowProgressWindow(LangDictHV.ExecutingAction, Settings.ViewInfos.Count);

            if (canceled)
            {
                TaskCanceled?.Invoke();
                return;
            }

            if (error != null)
            {
                _reportingService.Report(error);
            }
            else if (results != null)
            {
                var reports = results
                    .Where(r => r.Outcome != ProcessOutcome.Successful)
                    .Select(r => new HideInViewsReport
                    {
                        ViewName = r.ViewName,
                        ViewTypeName = r.ViewTypeName,
                        Description = r.Description
                    })
                    .ToList();
                _reportingService.Report(reports, LangDictHV.ResultSummary);
            }

            TaskFinished?.Invoke();
        }
    }
}
