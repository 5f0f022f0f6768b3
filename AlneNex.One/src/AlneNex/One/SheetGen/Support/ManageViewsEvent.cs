/*
 * The external event that applies the view manager's pending changes to the document in one
 * transaction: changed project information values are written, views marked to trash are deleted,
 * proposed copies are made from their source view with the chosen option and take their name and
 * values, and renamed or changed views get their name and values. Each view done is reported as
 * progress; a view that fails gets a report, the others become unchanged rows. The finish event
 * hands the reports back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;

namespace Support;

internal class ManageViewsEvent : ExternalEventInfo
{
    public ManageViewsEvent()
    {
        TransactionName = "SheetGen_ManageViews";
    }

    public event Action<int, string, UpdateStates> TaskProgress;

    /// <summary>
    /// Raised with: no trashed view was deleted, the trashed rows are to be put back, the reports.
    /// </summary>
    public event Action<bool, bool, ObservableCollection<Report>> TaskFinished;

    public List<ViewManagerView> ViewsToManage { get; set; } = new();

    /// <summary>
    /// Leaves the views' parameter values as the document holds them.
    /// </summary>
    public bool KeepLegacyParameterValues { get; set; }

    public ObservableCollection<ViewManagerView> Views { get; set; }

    public ObservableCollection<ViewManagerView> ViewTemplates { get; set; }

    /// <summary>
    /// The view manager's window.
    /// </summary>
    public System.Windows.Window View { get; set; }

    public List<ParameterModel> ProjectInformationParameters { get; set; } = new();

    public override void Execute(UIApplication app)
    {
        var doc = app.ActiveUIDocument.Document;
        var reports = new ObservableCollection<Report>();
        int done = 0;
        int deleted = 0;
        var toTrash = ViewsToManage.Where(v => v.CurrentState == UpdateStates.ToTrash).ToList();

        using (var transaction = new Transaction(doc, TransactionName))
        {
            transaction.Start();
            WriteProjectInformation(doc);
            foreach (var view in ViewsToManage)
            {
                var state = view.CurrentState;
                try
                {
                    switch (state)
                    {
                        case UpdateStates.ToTrash:
                            doc.Delete(view.MainViewId);
                            deleted++;
                            break;
                        case UpdateStates.ToDuplicate:
                        case UpdateStates.ToAdd:
                            Duplicate(doc, view);
                            break;
                        case UpdateStates.Modified:
                        case UpdateStates.NameModified:
                            Update(doc, view);
                            break;
                        default:
                            continue;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex);
                    reports.Add(new FailedViewReport
                    {
                        ViewName = view.ViewName,
                        ViewType = view.ViewTypeName,
                        Warning = ex.Message,
                        ReportState = ReportStates.Error
                    });
                }
                TaskProgress?.Invoke(++done * 100 / ViewsToManage.Count, view.ViewName, state);
            }
            transaction.Commit();
        }

        IsSuccess = reports.Count == 0;
        TaskFinished?.Invoke(toTrash.Count > 0 && deleted == 0, reports.Count == 0, reports);
    }

    private void WriteProjectInformation(Document doc)
    {
        if (doc.ProjectInformation == null || ProjectInformationParameters.Count == 0)
            return;
        ElementFilters.SetSheetParameters(doc.ProjectInformation, ProjectInformationParameters, new HashSet<long>());
        foreach (var parameter in ProjectInformationParameters.OfType<ProjectInformationParameterModel>())
            parameter.Status = UpdateStates.Updated;
    }

    /// <summary>
    /// The copy is made from the view the row copies, with the row's option, name and values.
    /// </summary>
    private void Duplicate(Document doc, ViewManagerView row)
    {
        if (doc.GetElement(row.MainViewId) is not Autodesk.Revit.DB.View source)
            throw new InvalidOperationException(string.Format(AlneNex.One.LanguageDictionary.LangDictSG.ViewCanNotDuplicated, "."));
        var copy = (Autodesk.Revit.DB.View)doc.GetElement(source.Duplicate(row.ViewDuplicateOptionType));
        copy.Name = row.ViewName;
        row.View = copy;
        row.Id = copy.Id.Value;
        row.MainViewId = copy.Id;
        WriteValues(row, copy);
        Accept(row);
    }

    private void Update(Document doc, ViewManagerView row)
    {
        if (doc.GetElement(row.MainViewId) is not Autodesk.Revit.DB.View view)
            throw new InvalidOperationException(AlneNex.One.SheetGen.Labels.NotAvailable);
        if (view.Name != row.ViewName)
            view.Name = row.ViewName;
        WriteValues(row, view);
        Accept(row);
    }

    private void WriteValues(ViewManagerView row, Autodesk.Revit.DB.View view)
    {
        if (KeepLegacyParameterValues)
            return;
        ElementFilters.SetSheetParameters(view, row.Parameters.Where(p => p is not ProjectInformationParameterModel && p.IsModifiable), new HashSet<long>());
        row.AssignedViewTemplate = view.ViewTemplateId;
    }

    private static void Accept(ViewManagerView row)
    {
        row.OriginalViewName = row.ViewName;
        row.IsModified = false;
        row.CurrentState = UpdateStates.Updated;
    }
}
