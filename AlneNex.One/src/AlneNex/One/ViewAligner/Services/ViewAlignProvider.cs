/*
 * Starts an alignment run for the document in the context and passes its completion on to
 * listeners. Align builds the authorizing, sheet-layout and crop services over the document and
 * gives them, along with the settings, logger, reporting and progress services, to a ViewAlignEvent.
 * It then registers that handler with DocumentController and raises the controller's external
 * event, so the work is queued and does not run inside Align. When the handler signals completion,
 * OnTaskFinished raises TaskFinished.
 */
using System.Windows;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.Revit.Interfaces;
using AlneNex.One.Revit.Revit;
using AlneNex.One.ViewAligner.Data.Models;
using AlneNex.One.ViewAligner.Interfaces;
using AlneNex.Revit.SheetsAndViews;
using Support;

namespace AlneNex.One.ViewAligner.Services;

public class ViewAlignProvider : IViewAlignProvider
{
	private readonly IProgressWindowService progressWindowService;

	private readonly ICustomLogger customLogger;

	private readonly IReportingService reportingService;

	private readonly DocumentContext documentContext;

	public event TaskFinishedDelegate? TaskFinished;

	public ViewAlignProvider(DocumentContext context, IProgressWindowService progressWindowService, IReportingService reportingService, ICustomLogger customLogger)
	{
		documentContext = context;
		this.progressWindowService = progressWindowService;
		this.reportingService = reportingService;
		this.customLogger = customLogger;
	}

	/// <summary>
	/// The handler is registered before the event is raised, so the queued request has work to run.
	/// Align returns as soon as the event is raised and does not wait for the result.
	/// </summary>
	public void Align(AlignSettings alignSettings)
	{
		ViewAuthorizingService viewAuthorizingService = new ViewAuthorizingService(documentContext.Document);
		SheetLayoutService sheetLayoutService = new SheetLayoutService(documentContext.Document, viewAuthorizingService);
		CropViewService cropViewService = new CropViewService(documentContext.Document);
		ViewAlignEvent alignEvent = new ViewAlignEvent(sheetLayoutService, cropViewService, reportingService, progressWindowService);
		alignEvent.Settings = alignSettings;
		alignEvent.Logger = customLogger;
		alignEvent.TaskFinished += OnTaskFinished;
		DocumentController.Instance.SetHandler(alignEvent);
		ExternalEventRequest val = DocumentController.ExternalEvent.Raise();
	}

	/// <summary>
	/// The event arguments are dropped, so listeners learn only that the run ended. Copying the
	/// delegate first means a listener that unsubscribes in the meantime cannot lead to a call on
	/// null.
	/// </summary>
	private void OnTaskFinished(ITaskFinishedArgs e)
	{
		TaskFinishedDelegate taskFinishedDelegate = TaskFinished;
		if (taskFinishedDelegate == null)
		{
			return;
		}

		taskFinishedDelegate();
	}
}
