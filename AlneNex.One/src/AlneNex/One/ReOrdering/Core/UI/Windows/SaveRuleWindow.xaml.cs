/*
 * Dialog for naming a rule to save or update. It applies the main window's language, exposes its
 * name fields through ISaveRule, and records the chosen mode when Apply closes it with a true
 * result.
 */
using System.Collections.ObjectModel;
using System.Windows;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.ReOrdering.Core.UI.Windows;

public partial class SaveRuleWindow : AlneNexWindow, ISaveRule
{
    ObservableCollection<string> names;
    private string newName;
    string mode;

    public SaveRuleWindow()
    {
        // Reads AppState.MainWindow, so that window must be set before this dialog is created. The
        // language is applied before the markup loads.
        Language = AppState.MainWindow.Language;

        InitializeComponent();
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
        // A name already in Names updates that rule; any other name saves a new one.
        Apply(Names?.Contains(NewName) == true ? nameof(SavingMode.Update) : nameof(SavingMode.Save));
    }

    [BindableMethod("Apply")]
    public void Apply(string saveOrUpdate)
    {
        // A ShowDialog caller sees true. Cancel closes without setting DialogResult, so ShowDialog
        // returns false.
        DialogResult = true;
        Mode = saveOrUpdate;
        Close();
    }

    #region ISaveRule Members

    public void SetViewModel(object vm) => DataContext = vm;

    public string NewName { get => newName; set { newName = value; OnPropertyChanged("NewName"); } }

    public ObservableCollection<string> Names { get => names; set { names = value; OnPropertyChanged("Names"); } }

    /// <summary>
    /// Unlike NewName and Names, Mode raises no change notification.
    /// </summary>
    public string Mode { get => mode; set => mode = value; }

    #endregion
}
