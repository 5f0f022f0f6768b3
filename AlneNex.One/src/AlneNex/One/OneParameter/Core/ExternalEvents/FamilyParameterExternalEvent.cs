/*
 * Searches every type of the open family for a parameter value and reports the matching types.
 * Inside one transaction, Execute makes each FamilyType current and reads its value as text
 * through GetStringValue. It tests that text with FindValue against the stored search text,
 * comparison and option, and collects hits as ElementVM rows. The original current type is
 * restored before commit, and OnFinsh is called afterwards whether or not the search succeeded.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.Extensions;
using AlneNex.One.OneParameter.ViewModel;
using Support;
using System;
using System.Collections.Generic;

namespace AlneNex.One.OneParameter.Core.ExternalEvents;

public class FamilyParameterExternalEvent : ExternalEventInfo
{
    private Autodesk.Revit.DB.FamilyManager _fManager;
    private string _findValue;
    private StringComparison _compType;
    private SearchOption _selectedSearchOption;
    private ParameterDefinition _def;
    private Action _onFinsh;
    private List<ElementVM> _elementVM;


    public FamilyParameterExternalEvent(FamilyManager fManager, ParameterDefinition def, string findVal,
           StringComparison compType, SearchOption selectedSearchOption)
    {
        _fManager = fManager;
        _findValue = findVal;
        _compType = compType;
        _selectedSearchOption = selectedSearchOption;
        _def = def;
    }

    public Action OnFinsh { get => _onFinsh; set => _onFinsh = value; }
    /// <summary>
    /// Rebuilt on every Execute; it holds the types found so far, including those found before a
    /// failure.
    /// </summary>
    public List<ElementVM> ElementVM { get => _elementVM; set => _elementVM = value; }

    public override void Execute(UIApplication app)
    {
        var familyType = _fManager.CurrentType;
        var categoryName = PluginContext2.ActiveDocument?.OwnerFamily.FamilyCategory.Name ?? string.Empty;
        var projectName = PluginContext2.ActiveDocument?.Title ?? string.Empty;
        ElementVM = new List<ElementVM>();
        // Switching CurrentType modifies the document, so the loop runs inside a transaction.
        var tran = new Transaction(PluginContext2.ActiveDocument, "Change Type");
        try
        {
            var tranStatus = tran.Start();
            foreach (FamilyType type in _fManager.Types)
            {
                _fManager.CurrentType = type;
                var val = type.GetStringValue(_def);
                if (FindValue(_findValue, _compType, _selectedSearchOption, val))
                {
                    var vm = new ElementVM(type.Name, projectName, categoryName, val);
                    ElementVM.Add(vm);
                }
            }
            // Restoring the saved type before Commit leaves the family on the type it had before
            // the search.
            _fManager.CurrentType = familyType;
            tranStatus = tran.Commit();
        }
        catch (Exception ex)
        {
            // On any exception the type switches are rolled back and the error goes to the log.
            // Matches gathered before the failure remain in ElementVM.
            var tranStatus = tran.RollBack();
            Logger?.Log(ex);
        }
        finally
        {
            tran?.Dispose();
        }

        // Called after both success and failure, so the callback cannot assume the search
        // completed.
        _onFinsh?.Invoke();
    }

    /// <summary>
    /// Contains and Match never succeed on a null or empty current value, and Empty and NotEmpty
    /// ignore the search text. Example: with currValue "Door 900" and val "door" under
    /// OrdinalIgnoreCase, Contains finds index 0 and succeeds while Match fails; with Ordinal both
    /// fail.
    /// </summary>
    private bool FindValue(string val, StringComparison comp, SearchOption selectedSearchOption, string currValue)
    {
        switch (selectedSearchOption)
        {
            case SearchOption.Contains:
                if (!string.IsNullOrEmpty(currValue))
                {
                    return currValue.IndexOf(val, comp) >= 0;
                }
                return false;

            case SearchOption.Match:
                if (!string.IsNullOrEmpty(currValue))
                {
                    return currValue.Equals(val, comp);
                }
                return false;

            case SearchOption.Empty:
                return string.IsNullOrEmpty(currValue);

            case SearchOption.NotEmpty:
                return !string.IsNullOrEmpty(currValue);

            default:
                return false;
        }
    }
}
