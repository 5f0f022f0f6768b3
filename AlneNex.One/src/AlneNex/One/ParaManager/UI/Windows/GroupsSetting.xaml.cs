/*
 * Edits group names in a grid bound to the view model's Abbreviations. A committed cell edit is
 * cancelled, with the editor marked for validation, when the text is blank or fails the same-name
 * check. Typing in the name box lets the view model decide whether the new-group control is shown.
 * The view model calls back UpdateOnSelectionChanged to reset validation on that box.
 */
using System.Linq;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using System.Windows.Data;

namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class GroupsSetting : AlneNexWindow
    {

        private readonly GroupsSettingViewModel _vm;
        public GroupsSetting()
        {
            InitializeComponent();
            DataContext = WindowVisibilitys.Value;
            // The view model gets UpdateOnSelectionChanged as a callback, and it replaces the
            // DataContext set just above.
            _vm = new GroupsSettingViewModel(this, UpdateOnSelectionChanged);
            DataContext = _vm;
            // The grid's selected groups reach SelectedItems, which the delete command reads.
            var selection = new DataGridSelectionBehavior<DefinitionGroupInfo>();
            BindingOperations.SetBinding(selection, DataGridSelectionBehavior<DefinitionGroupInfo>.SelectedItemsProperty, new Binding("SelectedItems"));
            Interaction.GetBehaviors(abbreviationItems).Add(selection);
        }

        private void dgAbrreviationItems_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {

            // Only rows whose selected item is a DefinitionGroupInfo and whose editor is a TextBox
            // are checked, and only on Commit.
            if (abbreviationItems.SelectedItem is DefinitionGroupInfo oldSelectedItem)
            {
                if (e.EditAction == DataGridEditAction.Commit)
                {
                    if (e.EditingElement is TextBox textbox)
                    {
                        if (e.EditAction == DataGridEditAction.Commit)
                        {
                            if (textbox is not null)
                            {
                                // Whitespace-only names are rejected. Setting Cancel keeps the
                                // cell in edit mode so the user can correct it.
                                if (string.IsNullOrWhiteSpace(textbox.GetText()))
                                {
                                    LanguageManager.EmptyContainMessage.ShowMessage();
                                    e.Cancel = true;
                                    e.EditingElement.SetTextBoxValidation();
                                    e.EditingElement.SetTextBoxValidation();
                                    return;
                                }
                            }

                            if (textbox is not null)
                            {

                                // Rejects the edit when another entry's GroupName, reduced with
                                // GetCmbName, equals the typed text reduced the same way and the
                                // editor's Tag is "1".
                                if (_vm.Abbreviations.Any(o => !ReferenceEquals(o, oldSelectedItem) && o.GroupName.GetCmbName() == textbox.GetText().GetCmbName() && Equals(textbox.Tag, "1")))
                                {
                                    LanguageManager.SameNameExists.ShowMessage();
                                    e.Cancel = true;
                                    e.EditingElement.SetTextBoxValidation();
                                    e.EditingElement.SetTextBoxValidation();
                                }
                            }

                        }
                    }

                }

            }

        }
        private void txtNewGroupName_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Passes null when the box is absent, and the view model decides the button's
            // visibility from the text.
            _vm.UpdateBtnNewGroupVisibility(groupNameBox?.GetText());
        }

        private void UpdateOnSelectionChanged()
        {
            groupNameBox.SetTextBoxValidation();
        }
    }
}
