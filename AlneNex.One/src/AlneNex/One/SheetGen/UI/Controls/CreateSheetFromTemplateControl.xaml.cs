/*
 * Exposes a bool dependency property that is false by default. On load, brings the grid's
 * DataContext item into view, moves focus on from that item's row container and starts an edit.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TextBox = System.Windows.Controls.TextBox;

namespace AlneNex.One.SheetGen.UI.Controls;

public partial class CreateSheetFromTemplateControl
{
    public CreateSheetFromTemplateControl()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty ArePlaceholdersProperty
        = DependencyProperty.Register(
            nameof(ArePlaceholders),
            typeof(bool),
            typeof(CreateSheetFromTemplateControl),
            new PropertyMetadata(false));

    public bool ArePlaceholders
    {
        get => (bool)GetValue(ArePlaceholdersProperty);
        set => SetValue(ArePlaceholdersProperty, value);
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // With no DataContext there is nothing to scroll to or edit, so loading does nothing.
        if (SheetsGrid.DataContext == null) return;

        SheetsGrid.ScrollIntoView(SheetsGrid.DataContext);

        // The row container is null if no row exists for the item; focus then stays put, but
        // BeginEdit still runs.
        var row = SheetsGrid.ItemContainerGenerator.ContainerFromItem(SheetsGrid.DataContext) as UIElement;
        row?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        SheetsGrid.BeginEdit();
    }
}
