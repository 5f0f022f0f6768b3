/*
 * Loads every family instance from the current document, plus the shared connector list, as nested
 * elements. All of them refer to one list of associate family parameters built from the family
 * manager. The list can be rebuilt and handed to every element again after family parameters
 * change. The model gathers modified parameters from all elements and reports the selected rows'
 * element and parameter counts through the base status logic.
 */
using AlneNex.Licensing;
using AlneNex.One.Commons;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.Revit;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.Revit.DataCollectors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ConnectorElement = Autodesk.Revit.DB.ConnectorElement;
using Document = Autodesk.Revit.DB.Document;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using FamilyParameter = Autodesk.Revit.DB.FamilyParameter;


namespace Support;
internal class NestedInstanceModel : NestedBaseModel
{
    public List<NestedElement> NestedElements = [];

    #region Constructors

    /// <summary>
    /// Initializes the NestedInstanceModel Object
    /// </summary>
    public NestedInstanceModel(ParameterBaseModel parameterBase):base(parameterBase)
    {
        var doc = AlneNex.One.ParaManager.App.ActiveDocument;

        var fis = doc.CollectElements<FamilyInstance>();

        var associateParametersList = AssociateFamilyParameter.FromFamilyParameters([.. doc.FamilyManager.Parameters.ConvertToList<FamilyParameter>()]);

        var count = 0;

        foreach (var fi in fis)
        {
            NestedElements.Add(new NestedElement(fi, associateParametersList));
            count++;

            // Every 20 instances, an empty background-priority Invoke on the window's dispatcher
            // lets pending higher-priority work, such as rendering, run during a long load; with
            // 45 instances it runs after the 20th and the 40th.
            if (count % 20 == 0)
            {
                parameterBase.GetWindow().Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            }

        }

        // The base constructor runs before this body and has already filled Connectors, so
        // connector elements always follow the family instances in the list.
        foreach (var connector in Connectors)
        {
            NestedElements.Add(new NestedElement(connector, associateParametersList));
        }

    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Updates Associate Parameters in the nested Elements 
    /// </summary>
    public void UpdateNestedElementsAssociateParameters()
    {

        var doc = AlneNex.One.ParaManager.App.ActiveDocument;
        var associateParametersList = AssociateFamilyParameter.FromFamilyParameters([.. doc.FamilyManager.Parameters.ConvertToList<FamilyParameter>()]);


        foreach (var instance in NestedElements)
        {
            // Every element gets the same list object rather than its own.
            instance.AssociateFamilyParameters = associateParametersList;
        }

    }

    public List<NestedElementParameter> GetNestedParameters()
    {
        var lstNestedParams = new List<NestedElementParameter>();

        try
        {
            foreach (var item in NestedElements)
            {
                // Only parameters whose status is Modified are returned, so an untouched element
                // adds nothing.
                lstNestedParams.AddRange(item.Parameters.Where(x => x.GetModificationStatus() == UpdateStates.Modified));
            }
        }
        catch (Exception ex)
        {
            // A failure is logged, and the parameters gathered before it are still returned.
            SessionState.LoggerInstance.LogError(ex);
        }

        return lstNestedParams;
    }

    #endregion

    #region Update Status

    public void UpdateStatus(IList<object> selectedElements, bool showReadOnly)
    {
        var selectedItemsCount = 0;

        var nestedParameters = new List<NestedElementParameter>();

        foreach (var item in selectedElements)
        {
            // Selected items that are not NestedElement are skipped and are not counted.
            var nestedElement = item as NestedElement;

            if (nestedElement is not null)
            {
                selectedItemsCount++;

                nestedParameters.AddRange(nestedElement.Parameters);

            }
        }

        UpdateStatus(selectedItemsCount, nestedParameters, showReadOnly);
    }


    #endregion
}
