/*
 * When a template combo box in the item list opens, a context holding that combo is queued on its
 * dispatcher at Loaded priority, but only for rows bound to a SheetInfo whose sheet id is -1.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace AlneNex.One.SheetGen.UI.Controls;

public partial class CreateSheetFromPlaceholderControl
{
    public CreateSheetFromPlaceholderControl()
    {
        InitializeComponent();
    }

    private void TemplateComboBox_DropDownOpened(object sender, EventArgs e)
    {
        if (sender is not ComboBox comboBox) return;
        var context = new DropDownContext { ComboBox = comboBox };
        if (comboBox.DataContext is not SheetInfo sheetInfo || sheetInfo.Sheet.Id.Value != -1) return;

        // Loaded priority lets pending layout and render work run before the context runs.
        comboBox.Dispatcher.InvokeAsync(context.Run, DispatcherPriority.Loaded);
    }

    private sealed partial class DropDownContext
    {
        public ComboBox ComboBox;
    }
}
