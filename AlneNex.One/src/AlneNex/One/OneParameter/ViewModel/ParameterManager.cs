/*
 * Applies bulk edits to one chosen parameter across the selected element view models, then writes
 * the edited values into the model. AddPrefix, AddSuffix, ReplaceParameter and ClearParameter only
 * change the in-memory value held by each ElementVM. ApplyParameterChanges is the later step that
 * pushes those values into the document inside one transaction. A family parameter's definition
 * routes writes through the family manager type by type; otherwise values go to instance
 * parameters or to each element's type. Instance writes first check grouped elements and may stop
 * if the user declines the warning, and every loop shares one progress callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.Helpers;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.Revit.GroupHelper;
using AlneNex.Tracker;
using Support;
using ValueType = AlneNex.One.OneParameter.Enums.ValueType;

namespace AlneNex.One.OneParameter.ViewModel;

public class ParameterManager
{
    private readonly Window _window;
    private readonly ViewModelOneParameter _viewModel;
    private readonly Document _document;
    /// <summary>
    /// Reporting interval for the progress bar, and it must be nonzero because every loop computes
    /// i % _progressValue. For example, with 10 and 25 elements, progress fires at i = 0, 10 and
    /// 20.
    /// </summary>
    private readonly int _progressValue;
    /// <summary>
    /// Called late-bound with the current loop index as its only argument; when it is null, the ?.
    /// calls simply skip reporting.
    /// </summary>
    private readonly Delegate _updateProgressBar;

    /// <summary>
    /// Captures the window, document and progress delegate from the view model once, so every later
    /// call works against these same references.
    /// </summary>
    public ParameterManager(ViewModelOneParameter viewModel, int progressValue)
    {
        _viewModel = viewModel;
        _window = viewModel.GetMainWindow();
        _document = viewModel.GetDocument();
        _updateProgressBar = viewModel.GetApiUpdateProgressBarDelegate();
        _progressValue = progressValue;
    }

    /// <summary>
    /// Only the view-model values change here; nothing reaches the document until
    /// ApplyParameterChanges runs.
    /// </summary>
    public void AddPrefix(string prefix)
    {
        var selectedElements = _viewModel.GetElementVms();

        for (var i = 0; i < selectedElements.Count; i++)
        {
            selectedElements[i].PrependValue(prefix);

            if (i % _progressValue == 0)
            {
                _updateProgressBar?.DynamicInvoke(i);
            }
        }
    }

    public void AddSuffix(string suffix)
    {
        var selectedElements = _viewModel.GetElementVms();

        for (var i = 0; i < selectedElements.Count; i++)
        {
            selectedElements[i].AppendValue(suffix);

            if (i % _progressValue == 0)
            {
                _updateProgressBar?.DynamicInvoke(i);
            }
        }
    }

    /// <summary>
    /// Each ElementVM does its own matching, and the search text, replacement and both options are
    /// passed through unchanged.
    /// </summary>
    public void ReplaceParameter(string searchedValue, string replacingValue, ReplaceOption replaceOption, bool toggleOption)
    {
        var selectedElements = _viewModel.GetElementVms();

        for (var i = 0; i < selectedElements.Count; i++)
        {
            selectedElements[i].ReplaceValue(searchedValue, replacingValue, replaceOption, toggleOption);

            if (i % _progressValue == 0)
            {
                _updateProgressBar?.DynamicInvoke(i);
            }
        }
    }

    /// <summary>
    /// The group check runs before the transaction opens, so declining the group warning returns
    /// without starting anything. Any exception is logged and not rethrown, and in that case LogEnd
    /// is not called.
    /// </summary>
    public void ApplyParameterChanges()
    {
        var selectedElements = _viewModel.GetElementVms();

        try
        {
            PluginContext2.LoggerInstance.Enter();

            GroupHandler groupHandler = null;

            // Group handling applies only to a non-empty definition with an Instance source, so
            // type and family-manager writes leave groupHandler null.
            if (!_viewModel.GetSelectedParameterDefinition().IsFamilyParameter)
            {
                if (_viewModel.GetSelectedParameterSource() == ParameterSource.Instance)
                {
                    if (!GetGroupHandler(selectedElements, out groupHandler))
                    {
                        PluginContext2.LoggerInstance.Exit();
                        return;
                    }
                }
            }

            using (var transaction = new Transaction(_document, "OneParameter-ApplyChanges"))
            {
                var failureHandlingOptions = transaction.GetFailureHandlingOptions();
                // The preprocessor is attached before Start so that it covers every change made in
                // this transaction.
                failureHandlingOptions.SetFailuresPreprocessor(new FailurePreprocessor2());
                transaction.SetFailureHandlingOptions(failureHandlingOptions);

                transaction.Start();

                // A family parameter's definition sends the values through the family manager
                // instead of through element parameters.
                if (_viewModel.GetSelectedParameterDefinition().IsFamilyParameter)
                {
                    ClearParameters(selectedElements);
                }
                else
                {
                    // A source other than Instance or Type matches no case, so the transaction
                    // commits with nothing written.
                    switch (_viewModel.GetSelectedParameterSource())
                    {
                        case ParameterSource.Instance:

                            ApplyInstanceChanges(selectedElements, groupHandler);
                            break;

                        case ParameterSource.Type:

                            ApplyTypeChanges(selectedElements);
                            break;
                    }
                }

                transaction.Commit();
            }

            PluginContext2.LoggerInstance.Exit();
        }
        catch (Exception exception)
        {
            PluginContext2.LoggerInstance.LogError(exception);
        }
    }

    /// <summary>
    /// FamilyManager.Set writes to whichever type is current, so each element is matched to a
    /// family type by TypeName and that type is made current first. Elements with no matching type
    /// are skipped, and they also skip the progress report. The original current type is restored
    /// after the loop.
    /// </summary>
    private void ClearParameters(List<ElementVM> selectedElements)
    {
        var familyManager = _document.FamilyManager;
        var currentType = familyManager.CurrentType;
        var types = familyManager.Types.OfType<FamilyType>().ToList();

        for (var i = 0; i < selectedElements.Count; ++i)
        {
            var matchingType = types.FirstOrDefault(familyType => familyType.Name == selectedElements[i].TypeName);

            if (matchingType is null)
            {
                continue;
            }

            var selectedParameterDefinition = _viewModel.GetSelectedParameterDefinition();

            // This must come before the Set calls below, or the value would land on the previously
            // current type.
            familyManager.CurrentType = matchingType;

            var familyParameter = ParameterHelper.FindFamilyParameter(selectedParameterDefinition);
            var stringValue = selectedElements[i].GetString();

            switch (selectedParameterDefinition.ValueType)
            {
                case ValueType.String:
                    familyManager.Set(familyParameter, stringValue);

                    // This is necessary because 'Set' command doesn't change the remote value without a regeneration.
                    selectedElements[i].SetString(stringValue);
                    break;

                case ValueType.Number:
                    // A string that does not parse as a number is skipped silently, leaving that
                    // type's value unchanged.
                    if (double.TryParse(stringValue, out var doubleValue))
                    {
                        var intValue = familyParameter.ConvertToInternalUnits(doubleValue);

                        familyManager.Set(familyParameter, intValue);

                        // This is necessary because 'Set' command doesn't change the remote value without a regeneration.
                        selectedElements[i].SetString(stringValue);
                    }
                    break;
            }

            if (i % _progressValue == 0)
            {
                _updateProgressBar?.DynamicInvoke(i);
            }
        }

        // The user's original current type is restored only when the loop finishes without
        // throwing.
        familyManager.CurrentType = currentType;
    }

    /// <summary>
    /// Returns true to continue and false to abort. It collects which selected elements are grouped
    /// and removes headers; if nothing grouped remains, it proceeds. Otherwise it records the
    /// members of the affected groups and lets the group option dialog decide.
    /// </summary>
    private bool GetGroupHandler(List<ElementVM> selectedElements, out GroupHandler groupHandler)
    {
        groupHandler = new GroupHandler(_window);
        var collector = GroupHandler.GetElementsByGroup(_document);
        // View models with no model element are left out, so they never count as grouped.
        var elementIds = selectedElements
            .Where(x => x.GetElement() is not null)
            .Select(x => x.GetElement().Id.Value)
            .ToList();

        groupHandler.GetGroupsContainsElements(collector, elementIds);

        if (groupHandler.EditGroupIds.Count == 0)
        {
            return true;
        }

        /* If headers selected, then there will still be more elements than selected. We need to check if selected elements
         * are the only group members (if not, then the warning will appear).
         */
        var allElements = GetSelectedElements(selectedElements, groupHandler);

        // The ids passed in are the grouped, non-header selected elements that actually carry the
        // chosen parameter.
        groupHandler.GetGroupsContainsElements(collector, allElements);

        if (groupHandler.EditGroupIds.Count == 0)
        {
            return true;
        }

        // A set gives constant-time lookups while filtering every collector entry by group key.
        var groupIds = new HashSet<long>(groupHandler.EditGroupIds);

        // This is necessary because some groups can have overlapping elements according to the Revit API's collector.
        groupHandler.ElementsIds = (collector
            .Where(x => groupIds.Contains(x.Key))
            .SelectMany(x => x.Value)
            .Distinct()
            .ToList());

        return groupHandler.GetGroupOption();
    }

    /// <summary>
    /// Keeps only ids that are valid, appear among the grouped elements, have the chosen parameter
    /// and are not header parameters. The set drops duplicates when one element appears in several
    /// view models.
    /// </summary>
    private List<long> GetSelectedElements(List<ElementVM> selectedElements, GroupHandler groupHandler)
    {
        var elements = new HashSet<long>();
        var parameterDefinition = _viewModel.GetSelectedParameterDefinition();

        foreach (var elementVm in selectedElements)
        {
            var element = elementVm.GetElement();

            if (element is null || element.Id == Constants.InvalidElementId)
            {
                continue;
            }

            var elementId = element.Id.Value;

            if (!groupHandler.EditGroupIds.Contains(element.GroupId.Value))
            {
                continue;
            }

            var parameter = ParameterHelper.FindParameter(element, parameterDefinition);

            if (parameter is null || groupHandler.IsEditable(parameter))
            {
                continue;
            }

            elements.Add(elementId);
        }

        return elements.ToList();
    }

    /// <summary>
    /// The affected groups are ungrouped once, only if grouped elements remain and the user did not
    /// choose to skip them. When the user skips them, the members of those groups are skipped but
    /// still report progress, so the bar stays in step with the index.
    /// </summary>
    private void ApplyInstanceChanges(List<ElementVM> selectedElements, GroupHandler groupHandler)
    {
        if (groupHandler is not null)
        {
            if (groupHandler.EditGroupIds.Count > 0)
            {
                if (!groupHandler.SkipGroup)
                {
                    groupHandler.UnGroupElements(_document);
                }
            }
        }

        for (var i = 0; i < selectedElements.Count; i++)
        {
            if (groupHandler is not null)
            {
                if (groupHandler.SkipGroup)
                {
                    if (selectedElements[i].GetElement() is not null)
                    {
                        if (groupHandler.ElementsIds.Contains(selectedElements[i].GetElement().Id.Value))
                        {
                            if (i % _progressValue == 0)
                            {
                                _updateProgressBar?.DynamicInvoke(i);
                            }

                            continue;
                        }
                    }
                }
            }

            ApplyInstanceChange(selectedElements[i].GetElement(), selectedElements[i]);

            if (i % _progressValue == 0)
            {
                _updateProgressBar?.DynamicInvoke(i);
            }
        }
    }

    /// <summary>
    /// Writes the view-model string of the first element of each type to that type element, once;
    /// a row without an element and a type id that resolves to no element are skipped.
    /// </summary>
    private void ApplyTypeChanges(List<ElementVM> selectedElements)
    {
        var appliedTypes = new List<ElementId>();
        var count = selectedElements.Count;

        for (var i = 0; i < count; i++)
        {
            var typeId = selectedElements[i].GetElement()?.GetTypeId();

            if (typeId is not null && !appliedTypes.Contains(typeId))
            {
                appliedTypes.Add(typeId);
                var type = _document.GetElement(typeId);

                if (type is not null)
                {
                    ApplyInstanceChange(type, selectedElements[i]);
                }
            }

            if (i % _progressValue == 0)
            {
                _updateProgressBar?.DynamicInvoke(i);
            }
        }
    }

    /// <summary>
    /// Shared by both the instance and the type paths. A missing or read-only parameter is left
    /// untouched. After a successful write, the view model's string is set again to the same value.
    /// </summary>
    private void ApplyInstanceChange(Element element, ElementVM elementVm)
    {
        var parameterDefinition = _viewModel.GetSelectedParameterDefinition();
        var parameter = ParameterHelper.FindParameter(element, parameterDefinition);

        if (parameter is null || parameter.IsReadOnly)
        {
            return;
        }

        switch (parameterDefinition.ValueType)
        {
            case ValueType.String:

                // String values go through SetValueString, while numbers below are parsed and
                // unit-converted before Set, and text that cannot be parsed is skipped.
                if (parameter.SetValueString(elementVm.GetString()))
                {
                    // This is necessary because 'SetValueString()' command doesn't change the remote value without a regeneration.
                    elementVm.SetString(elementVm.GetString());
                }
                break;

            case ValueType.Number:

                if (double.TryParse(elementVm.GetString(), out var doubleValue))
                {
                    var intValue = parameter.ConvertToInternalUnits(doubleValue);

                    if (parameter.Set(intValue))
                    {
                        // This is necessary because 'Set()' command doesn't change the remote value without a regeneration.
                        elementVm.SetString(elementVm.GetString());
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Like the prefix and suffix edits, this empties only the in-memory values;
    /// ApplyParameterChanges must run to write them into the document.
    /// </summary>
    public void ClearParameter()
    {
        var selectedElements = _viewModel.GetElementVms();

        for (var i = 0; i < selectedElements.Count; i++)
        {
            selectedElements[i].SetValue(string.Empty);

            if (i % _progressValue == 0)
            {
                _updateProgressBar?.DynamicInvoke(i);
            }
        }
    }
}
