/*
 * Loads the document's families that have at least one parameter as nested families that share one
 * associate family parameter list, and drives the family grid's commands. From the selected rows
 * it copies a family name, selects every placed instance of those families, or isolates them in
 * the active view. Isolation is toggled: the context menu reads the view's temporary hide/isolate
 * state to pick the label and mode, the work is queued as an external event, and the task's finish
 * handler flips the mode and label. Status counts come from highlighted families rather than from
 * the selection.
 */
using AlneNex.Licensing;
using AlneNex.One.Commons;
using AlneNex.One.ParaManager.CustomDataGrid;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.Revit;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.Revit.DataCollectors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.ParaManager.Core.Models.Enums;
using System.Windows;
using System.Windows.Controls;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using FamilyParameter = Autodesk.Revit.DB.FamilyParameter;
using AlneNex.One.Commons.Properties;
using FamilySymbol = Autodesk.Revit.DB.FamilySymbol;
using Category = Autodesk.Revit.DB.Category;
using Autodesk.Revit.UI;
using Document = Autodesk.Revit.DB.Document;
using ElementId = Autodesk.Revit.DB.ElementId;
using FilteredElementCollector = Autodesk.Revit.DB.FilteredElementCollector;

namespace Support;
internal class NestedTypeModel : NestedBaseModel
{
    #region Fields
    /// <summary>
    /// Holds the bound selection of grid rows; the commands below cast its items to NestedFamily.
    /// </summary>
    private IList _selectedItems = new ArrayList();
    private string _isolateMenuItemLabel;
    /// <summary>
    /// True when the next IsolateHighlightedItems call isolates, and false when it restores hidden
    /// elements; it starts as true.
    /// </summary>
    private bool _isIsolateMode = true;

    #endregion

    public List<NestedFamily> NestedFamilies = [];
    
    #region Constructors

    /// <summary>
    /// Initializes the NestedTypeModel Object
    /// </summary>
    public NestedTypeModel(ParameterBaseModel parameterBase):base(parameterBase) 
    {
        var doc = AlneNex.One.ParaManager.App.ActiveDocument;

        var fis = doc.CollectElements<FamilySymbol>(); 

        var associateParametersList = AssociateFamilyParameter.FromFamilyParameters([.. doc.FamilyManager.Parameters.ConvertToList<FamilyParameter>()]);

        foreach (var fi in fis)
        {
            var nestedFamily = new NestedFamily(fi, associateParametersList);
            // Families with no parameters are left out of the list.
            if(nestedFamily.Parameters.Count > 0)
            {
                NestedFamilies.Add(nestedFamily);
            }
        }

    }
    #endregion
    #region Public Methods

    public IList SelectedItems
    {
        get => _selectedItems;
        set
        {
            _selectedItems = value;
            OnPropertyChanged(() => SelectedItems);
        }
    }

    public string IsolateMenuItemLabel
    {
        get => _isolateMenuItemLabel;
        set
        {
            _isolateMenuItemLabel = value;
            OnPropertyChanged(() => IsolateMenuItemLabel);
        }
    }

    /// <summary>
    /// Updates Associate Parameters in the nested Elements 
    /// </summary>
    public void UpdateNestedElementsAssociateParameters()
    {

        var doc = AlneNex.One.ParaManager.App.ActiveDocument;
        var associateParametersList = AssociateFamilyParameter.FromFamilyParameters([.. doc.FamilyManager.Parameters.ConvertToList<FamilyParameter>()]);

 
        foreach (var instance in NestedFamilies)
        {
            // All families share the one rebuilt list.
            instance.AssociateFamilyParameters = associateParametersList;
        }

    }
    /// <summary>
    /// Gets the Parameter 
    /// </summary>
    /// <returns></returns>
    public List<NestedElementParameter> GetNestedParameters()
    {
        var lstNestedParams = new List<NestedElementParameter>();

        try
        {
            foreach (var nestedFamily in NestedFamilies)
            {
                // Only Modified parameters are returned; on failure the exception is logged and
                // the parameters gathered so far are returned.
                lstNestedParams.AddRange(nestedFamily.Parameters.Where(x => x.GetModificationStatus() == UpdateStates.Modified));
            }
        }
        catch (Exception ex)
        {
            SessionState.LoggerInstance.LogError(ex);

        }

        return lstNestedParams;
    }
    #endregion

    #region Methods

    [BindableMethod("CopyFamilyName")]
    public void CopyFamilyName(object sender)
    {

        if (SelectedItems is null || SelectedItems.Count < 1) return;

        if (!(sender is CustomDataGrid grid)) return;

        // Only the grid's current item is copied, even when several rows are selected; a current
        // item that is not a family copies nothing.
        if (grid.SelectedItem is not NestedFamily elm) return;

        Clipboard.SetText(elm.FamilyName);

    }

    [BindableMethod("SelectAllInstances")]
    public void SelectAllInstances()
    {

        if (SelectedItems is not null)
        {
            if (SelectedItems.Count > 0)
            {
                // These are the ids of the selected families' types; an instance matches when the
                // numeric value of its type id is among them.
                var famIDs = SelectedItems.Cast<NestedFamily>().Select(x=>x.Id).ToList();

                ICollection<ElementId> ids = new FilteredElementCollector(AlneNex.One.ParaManager.App.ActiveDocument)
                    .WhereElementIsNotElementType()
                    .OfClass(typeof(FamilyInstance))
                    .Cast<FamilyInstance>()
                    .Where(x => famIDs.Contains(x.Symbol.Id.Value))
                    .Select(x => x.Id)
                    .ToList();

                // The matching instances replace the current Revit selection instead of being
                // added to it.
                AlneNex.One.ParaManager.App.UiDocument.Selection.SetElementIds(ids);
            }
        }


    }

    /// <summary>
    /// The Event handler on Menu Context Opening
    /// We Decide on which Menu Label to show here 
    /// </summary>
    /// <param name="e"></param>
    [BindableMethod("MenuContextOpening")]
    public void MenuContextOpening(System.Windows.Controls.ContextMenuEventArgs e)
    {

        if (SelectedItems is null || SelectedItems.Count == 0)
        {
            // Marking the event handled stops the context menu from opening when no row is
            // selected.
            e.Handled = true;
            return;
        }

        try
        {
            // The label and mode follow the active view's current state, so a view isolated
            // elsewhere offers to show everything again; if this check throws, the exception is
            // logged and the previous label and mode stay.
            if (AlneNex.One.ParaManager.App.ActiveDocument.ActiveView.IsTemporaryHideIsolateActive())
            {
                IsolateMenuItemLabel = AlneNex.One.ParaManager.LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_cancel_isolate_element;
                _isIsolateMode = false;
            }
            else
            {
                IsolateMenuItemLabel = AlneNex.One.ParaManager.LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_isolate_element;
                _isIsolateMode = true;

            }

        }
        catch (Exception exception)
        {
            SessionState.LoggerInstance.LogError(exception);
        }

    }

    /// <summary>
    /// Isolates the highlighted families or shows all hidden elements again
    /// </summary>
    [BindableMethod("IsolateHighlightedItems")]
    public void IsolateHighlightedItems()
    {

        if (_isIsolateMode)
        {
            var famIDs = SelectedItems.Cast<NestedFamily>().Select(x=>x.Id).ToList();

            ICollection<ElementId> ids = new FilteredElementCollector(AlneNex.One.ParaManager.App.ActiveDocument)
                .WhereElementIsNotElementType()
                .OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>()
                .Where(x => famIDs.Contains(x.Symbol.Id.Value))
                .Select(x => x.Id)
                .ToList();

            // The view change is made by a queued task that runs when the external event is
            // raised, not directly from this UI handler.
            var assignYsTask = new TempIsolateExternalEvent();
            assignYsTask.lstEles = ids.ToList();
            assignYsTask.isIsolate = true;

            assignYsTask.TaskFinished += AssignYSfinished;

            AlneNex.One.ParaManager.App.IsolationExternalEventHandler.SetHandler(assignYsTask);
            AlneNex.One.ParaManager.App.IsolationExternal.Raise();
        }
        else
        {
            // Restoring needs no element ids; only Isolate set to false is passed.
            var assignYsTask = new TempIsolateExternalEvent();
            assignYsTask.isIsolate = false;


            assignYsTask.TaskFinished += AssignYSfinished;
            AlneNex.One.ParaManager.App.IsolationExternalEventHandler.SetHandler(assignYsTask);
            AlneNex.One.ParaManager.App.IsolationExternal.Raise();
        }

    }

    private void AssignYSfinished()
    {
        // The mode flips when the task reports that it has finished, not when it is queued, so the
        // next click does the opposite action.
        _isIsolateMode = !_isIsolateMode;

        if (_isIsolateMode)
        {
            IsolateMenuItemLabel = AlneNex.One.ParaManager.LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_isolate_element;
        }
        else
        {
            IsolateMenuItemLabel = AlneNex.One.ParaManager.LS_ParaManager_ViewModels_Parameters_TransferParameterModel.contextmenu_cancel_isolate_element;
        }
    }

    #endregion

    #region Update Status

    /// <summary>
    /// Update the Status
    /// </summary>
    /// <param name="showReadOnly"></param>
    public void UpdateStatus(bool showReadOnly)
    {
        var selectedItemsCount = 0;

        var nestedParameters = new List<NestedElementParameter>();

        foreach (var nestedFamily in NestedFamilies)
        {

            // This counts families flagged IsHighLighted, not the items in SelectedItems.
            if (nestedFamily.IsHighLighted)
            {

                selectedItemsCount++;

                nestedParameters.AddRange(nestedFamily.Parameters);


            }
        }

        UpdateStatus(selectedItemsCount, nestedParameters, showReadOnly);
    }

    #endregion
}
