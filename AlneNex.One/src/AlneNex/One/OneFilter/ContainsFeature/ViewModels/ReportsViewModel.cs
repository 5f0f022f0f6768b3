/*
 * Backs the error-report window: it copies the given reports into an observable list, saves them
 * through ContainedElementLabels.Create, closes the window, and turns highlighted rows into a
 * Revit selection that is also shown in the view.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using Support;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

public class ReportsViewModel : ViewModelBase
{
    private ObservableCollection<Report> _reports;

    public ReportsViewModel(IEnumerable<Report> reports)
    {
        _reports = new ObservableCollection<Report>(reports);
    }

    /// <summary>
    /// The host's active document, whose elements the reports name.
    /// </summary>
    private static UIDocument UiDocument => RevitService.CurrentUIApplication.ActiveUIDocument;

    public ObservableCollection<Report> Reports
    {
        get => _reports;
        set
        {
            _reports = value;
            OnPropertyChanged(() => Reports);
        }
    }

    /// <summary>
    /// Each read of these command properties builds a new command object around the same handler.
    /// </summary>
    public CommandBase SaveCommand => new(
        execute: () => ContainedElementLabels.Create(UiDocument.Document, Reports, false, false),
        canExecute: null);

    public CommandBase<Window> CloseCommand => new(CloseCommandExecute);
    public CommandBase<object> SelectHighlightedItemsCommand => new(SelectHighlightedItemsExecute);

    private void CloseCommandExecute(Window window)
    {
        window.Close();
    }

    /// <summary>
    /// actuals must be an IList of Report items; each stored long id is rebuilt into an ElementId.
    /// </summary>
    private void SelectHighlightedItemsExecute(object actuals)
    {
        var selected = new List<ElementId>();
        foreach (var actual in (IList)actuals) 
            selected.Add(new ElementId(((Report)actual).ElementId));

        try
        {
            // An empty highlight returns here and leaves the current Revit selection untouched.
            if (selected.Count <= 0) return;
            try
            {
                UiDocument.Selection.SetElementIds(selected);
                UiDocument.ShowElements(selected);
            }
            catch (Exception ex)
            {
                var _ = ex.Message.CueMessageBox(250);
            }
        }
        catch (Exception ex)
        {
            ex.CatchBlock();
        }
    }
}
