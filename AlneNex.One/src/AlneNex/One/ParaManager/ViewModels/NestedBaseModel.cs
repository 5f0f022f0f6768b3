/*
 * Shares filtering and status logic between the nested instance and nested type models. It also
 * holds one connector list, collected from the current document the first time any such model is
 * built. Derived models pass their elements' parameters to UpdateStatus, which counts them and
 * writes the result to the parent model's status text.
 */
using AlneNex.One.Commons.Properties;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.Revit;
using AlneNex.Revit.DataCollectors;
using System;
using System.Collections.Generic;
using System.Linq;
using ConnectorElement = Autodesk.Revit.DB.ConnectorElement;

namespace AlneNex.One.ParaManager.ViewModels;
public class NestedBaseModel : ViewModelBase
{
    public readonly ParameterBaseModel ParentModel;

    /// <summary>
    /// This list is static, so one list serves every derived model, and the constructor fills it
    /// only while it is still null.
    /// </summary>
    private static List<ConnectorElement> _connectors;

    #region Constructors

    /// <summary>
    /// Initializes the NestedBaseModel Object and collects the connectors once
    /// </summary>
    public NestedBaseModel(ParameterBaseModel parameterBase)
    {
        ParentModel = parameterBase;

        if (Connectors == null)
        {
            Connectors = App.ActiveDocument.CollectElements<ConnectorElement>().ToList();
        }
    }
    #endregion

    internal static List<ConnectorElement> Connectors
    {
        get => _connectors;
        set => _connectors = value;
    }

    /// <summary>
    /// Checks whether a parameter matches the search text and the read only setting
    /// </summary>
    public bool SearchTextFilter(NestedElementParameter parameter, string searchText, bool showReadonly)
    {
        // An empty or null search text matches every parameter; otherwise the name or value must
        // contain the text, compared case-sensitively by string.Contains.
        var matchesText = string.IsNullOrEmpty(searchText)
                          || parameter.Name.Contains(searchText)
                          || parameter.Value.Contains(searchText);

        if (!matchesText)
        {
            return false;
        }

        // A parameter that matches the text still fails when it is read-only, unless showReadonly
        // is set.
        return parameter.IsEditable || showReadonly;
    }

    /// <summary>
    /// Updates the status text of the parent model
    /// </summary>
    public void UpdateStatus(int totalElements, List<NestedElementParameter> nestedElementParameter, bool showReadOnly)
    {
        var counts = GetParameterCounts(nestedElementParameter, showReadOnly);

        var status = string.Format(Resources.ParaManagerResources.NestedStatusFormat, totalElements, counts.Item1, counts.Item2);

        ParentModel.StatusText = status;
    }

    private Tuple<int, int> GetParameterCounts(List<NestedElementParameter> parameters, bool showReadOnly)
    {
        // With showReadOnly set every parameter is counted, otherwise only editable ones; for 10
        // parameters of which 3 are read-only, this gives 10 or 7.
        var shownCount = showReadOnly
            ? parameters.Count
            : parameters.Count(x => x.IsEditable);

        var matchingCount = parameters.Count(x => x.IsEditable
                                                  && x.AssociatedParameter is not null
                                                  && x.AssociatedParameter.Name != string.Empty);

        return Tuple.Create(shownCount, matchingCount);
    }
}
