/*
 * Dialog for composing a value from parameters, with an optional numbering mode chosen by
 * IsBuildNumber. The constructor attaches selection behaviors to the used and available parameter
 * lists. Their selected items bind to SelectedUsedParams and SelectedAvailableParams on the
 * DataContext the caller assigns through IBuilderWindow. The Loaded handler then sets the summary
 * label and hides the numbering notice when numbering is off, so IsBuildNumber must be set before
 * the window is shown.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.UI.Behaviors;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class BuilderWindow : AlneNexWindow, IBuilderWindow
    {
        bool _isNumber = false;

        public bool IsBuildNumber
        {
            get => _isNumber;
            set => _isNumber = value;
        }

        public BuilderWindow()
        {
            InitializeComponent();
            // Two separate instances are needed because each behavior attaches to one list box and
            // binds a different view-model property.
            var usedSelectionBehavior = new ParametersListBoxSelectionBehavior<SelectionParameter>();
            var availableSelectionBehavior = new ParametersListBoxSelectionBehavior<SelectionParameter>();

            BindingOperations.SetBinding(usedSelectionBehavior,
                UIBehaviours.Behaviors.ListBoxSelectionBehavior<SelectionParameter>.SelectedItemsProperty,
                new Binding("SelectedUsedParams"));
            BindingOperations.SetBinding(availableSelectionBehavior,
                UIBehaviours.Behaviors.ListBoxSelectionBehavior<SelectionParameter>.SelectedItemsProperty,
                new Binding("SelectedAvailableParams"));

            Interaction.GetBehaviors(UsedParamsList).Add(usedSelectionBehavior);
            Interaction.GetBehaviors(AvailableParamsList).Add(availableSelectionBehavior);
        }

        // Input
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed text that contains any non-digit: "7" is accepted, while "a" or "-" is
            // blocked.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        // Load event
        private void wndValueBuilder_Loaded(object sender, RoutedEventArgs e)
        {
            // The trailing space separates the label text from the content that follows it.
            this.SummaryLabel.Content = this.IsBuildNumber ? $"{Labels.NoYBuilderAsText} " : $"{Labels.PrefixBuilderAsText} ";

            if (!IsBuildNumber)
            {
                NoticeText.Visibility = NoticePanel.Visibility = Visibility.Collapsed;
            }
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        bool? IBuilderWindow.ShowDialog() => base.ShowDialog();

        object IBuilderWindow.DataContext
        {
            get => base.DataContext;
            set => base.DataContext = value;
        }

        Window IBuilderWindow.Owner
        {
            get => base.Owner;
            set => base.Owner = value;
        }
    }
}
