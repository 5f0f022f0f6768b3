/*
 * Runs one bulk parameter command on the elements last selected in the OneParameter view model.
 * Each Execute builds a fresh ParameterManager from the selection ids and dispatches on the
 * CommandName given at construction. It reads the replace, prefix or suffix text from the view
 * model at that moment, then asks the view model to refresh element states.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.ViewModel;
using System.Linq;

namespace Support;
internal class CommandEvent : ExternalEventInfo
{
    private readonly ViewModelOneParameter _vm;
    private readonly CommandName _enumName;
    private ParameterManager _parameterManager;

    public CommandEvent(ViewModelOneParameter vm, CommandName enumName)
    {
        _vm = vm;
        _enumName = enumName;
    }
    public override void Execute(UIApplication app)
    {
        // A null or empty selection returns at once, skipping both the command and the state
        // refresh.
        if (_vm.SelectedMatchingElements == null) return;
        if (!_vm.SelectedMatchingElements.Any()) return;

        _parameterManager = new ParameterManager(_vm, ProgressModel.ComputeStepSize(_vm.SelectedMatchingElements.Count));

        // A command name without a case does nothing, but the refresh still runs.
        switch (_enumName)
        {
            case CommandName.ClearParameter:
                _parameterManager.ClearParameter();
                break;

            case CommandName.ApplyParameterChanges:
                _parameterManager.ApplyParameterChanges();
                break;

            case CommandName.ReplaceParameter:
                _parameterManager.ReplaceParameter(_vm.FindTextBox, _vm.ReplaceTextBox, _vm.SelectedReplaceOption, _vm.ToggleOption);
                break;

            case CommandName.AddPrefix:
                _parameterManager.AddPrefix(_vm.PrefixTextBox);
                break;

            case CommandName.AddSuffix:
                _parameterManager.AddSuffix(_vm.SuffixTextBox);
                break;
        }
        
        _vm.UpdateElementStates();
    }
}
