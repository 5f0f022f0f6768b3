/*
 * Base view model for the filter panels: it holds the export choices and the toolbar's enabled and
 * checked flags, and turns isolate, unisolate and save-selection actions into work for Revit. Each
 * view change is placed as a request object in RequestHandler.Context, then an external event is
 * raised so Revit runs it when API calls are allowed. Derived panels supply the selected elements
 * and override IsolationFinished to react once the view has changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.OneFilter.CommonLibrary.ExternalEvents;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.UI;
using AlneNex.One.OneFilter.CommonLibrary.UI.Windows;
using Support;

namespace AlneNex.One.OneFilter.CommonLibrary.ViewModels;

public class ControlViewModel : ViewModelBase
{
  protected ObservableCollection<ExportActionViewModel> _exportActions;
  protected bool _exportToExcelEnabled;
  protected bool _isolateChecked;
  protected bool _isolateEnabled;

  protected Document _document;
  protected ExportActionViewModel _selectedAction;
  protected bool _saveSelectionEnabled;
  protected bool _secBoxEnabled;
  protected UIDocument _uidocument;
  private bool _createLegendEnabled;
  private string _statusText;

  internal static ControlType IsolationSource { get; set; }

  /// <summary>The document the panel's grid exports are written for.</summary>
  protected UIDocument ControlDispatcher => _uidocument;

  public ControlViewModel(UIDocument uiDoc)
  {
    _document = uiDoc.Document;
    _uidocument = uiDoc;

    // The first entry is a hidden, imageless continue choice with ExportAction.None; it is
    // selected by default, so no export is chosen until the user picks one.
    ExportActions = new ObservableCollection<ExportActionViewModel>
    {
      new(Labels.ICONTINUE, "", 0, ExportAction.None, true),
      new(Labels.ABTBOX_TITLE, "excel", 20, ExportAction.Excel),
      new(Labels.ABTBOX_TITLE, "googleSheets", 20, ExportAction.GoogleDrive),
      new(Labels.EM_TITLE, "excel", 20, ExportAction.Csv)
    };

    SelectedExportAction = ExportActions.First();
  }

  public string StatusText
  {
    get => _statusText;
    set
    {
      _statusText = value;
      OnPropertyChanged(() => StatusText);
    }
  }

  public ObservableCollection<ExportActionViewModel> ExportActions
  {
    get => _exportActions;
    set
    {
      _exportActions = value;
      OnPropertyChanged(() => ExportActions);
    }
  }

  public ExportActionViewModel SelectedExportAction
  {
    get => _selectedAction;
    set
    {
      _selectedAction = value;
      OnPropertyChanged(() => SelectedExportAction);
    }
  }

  public bool ExportToExcelEnabled
  {
    get => _exportToExcelEnabled;
    set
    {
      _exportToExcelEnabled = value;
      OnPropertyChanged(() => ExportToExcelEnabled);
    }
  }

  public bool SaveSelectionEnabled
  {
    get => _saveSelectionEnabled;
    set
    {
      _saveSelectionEnabled = value;
      OnPropertyChanged(() => SaveSelectionEnabled);
    }
  }

  public bool CreateLegendEnabled
  {
    get => _createLegendEnabled;
    set
    {
      _createLegendEnabled = value;
      OnPropertyChanged(() => CreateLegendEnabled);
    }
  }

  public bool SectionBoxEnabled
  {
    get => _secBoxEnabled;
    set
    {
      _secBoxEnabled = value;
      OnPropertyChanged(() => SectionBoxEnabled);
    }
  }

  public bool IsolateEnabled
  {
    get => _isolateEnabled;
    set
    {
      _isolateEnabled = value;
      OnPropertyChanged(() => IsolateEnabled);
    }
  }

  public bool IsolateChecked
  {
    get => _isolateChecked;
    set
    {
      _isolateChecked = value;
      OnPropertyChanged(() => IsolateChecked);
    }
  }

  /// <summary>
  /// A new command is built on every read; it can always execute and passes the window given as its
  /// parameter to SaveSelection.
  /// </summary>
  public CommandBase<Window> SaveSelectionCommand => new(SaveSelection, _ => true);

  /// <summary>
  /// Toggles on IsolateChecked: when off, the given elements are isolated; when on, the temporary
  /// isolation is removed whatever ids are passed.
  /// </summary>
  public void Isolate(
    Window owner, List<ElementId> elementIds, ControlType controlType)
  {
    if (!IsolateChecked)
    {
      IsolateChecked = true;
      // Clears any earlier temporary hide or isolate first, so the new isolation starts from the
      // full view.
      if (_document.ActiveView.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate))
        _document.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);

      // Element types cannot be isolated in a view, so they are split off. For example, a wall and
      // a wall type isolate the wall and warn about the type; the wall type alone isolates
      // nothing.
      var elementTypeIds =
        elementIds.Where(id => _document.GetElement(id) is ElementType).ToList();
      elementIds = elementIds.Except(elementTypeIds).ToList();

      var warningMessage = string.Empty;

      if (elementTypeIds.Count > 0)
      {
        warningMessage += Labels.ISOLATION_WORNING;
        // Null marks that nothing isolable remains, which leads to the combined warning below.
        if (elementIds.Count == 0) elementIds = null!;
      }

      if (elementIds != null)
        if (elementIds.Count > 0)
        {
          if (elementTypeIds.Count > 0)
            ShowMessage.Show(
              warningMessage, owner, 250);

          IsolateViewCommand request = new();
          request.Elements = elementIds;
          RequestHandler.Context = request;

          // Levels panels get no completion callback, so IsolationFinished does not run for them.
          if (controlType != ControlType.Levels)
            request.TaskFinished += IsolationFinished;

          ExternalEvent.Create(RequestHandler.CurrentInstancce).Raise();

          return;
        }

      // Reached when no isolable elements remain, including an empty input, where only the
      // element-type notice appears. IsolateChecked stays true although nothing was isolated.
      warningMessage = $"{warningMessage} {Labels.ELEMENT_TYPE_ISOLATION}";
      ShowMessage.Show(warningMessage, owner, 250);

      IsolateChecked = true;

      return;
    }

    IsolateChecked = false;

    DisableTemporaryIsolateCommand unisolationRequest = new();
    RequestHandler.Context = unisolationRequest;

    if (controlType != ControlType.Levels)
      unisolationRequest.TaskFinished += IsolationFinished;

    ExternalEvent.Create(RequestHandler.CurrentInstancce).Raise();
  }

  /// <summary>
  /// Always removes the temporary isolation and calls IsolationFinished afterwards, without
  /// changing IsolateChecked.
  /// </summary>
  public void Unisolate()
  {
    DisableTemporaryIsolateCommand unisolationRequest = new();
    RequestHandler.Context = unisolationRequest;

    unisolationRequest.TaskFinished += IsolationFinished;


    ExternalEvent.Create(RequestHandler.CurrentInstancce).Raise();
  }

  public virtual void IsolationFinished()
  {
  }

  /// <summary>
  /// Creates a selection set only when at least one element is selected, and adds the created set
  /// to the shared ActiveSelectionRegistry.
  /// </summary>
  public void SaveSelection(Window wnd)
  {
    var elementIds = GetSelectedElements(wnd);

    if (elementIds.Count > 0)
      SelectionLabels.CreateSelectionSet(_document, wnd,
        elementIds, (g) =>
        {
          ActiveSelectionRegistry.Instance.Register(g);
        });
  }

  /// <summary>
  /// The base has no selection to read, so a panel that uses SaveSelection must override this or
  /// the call throws NotSupportedException.
  /// </summary>
  protected virtual List<ElementId> GetSelectedElements(Window wnd)
  {
    throw new NotSupportedException();
  }
}
