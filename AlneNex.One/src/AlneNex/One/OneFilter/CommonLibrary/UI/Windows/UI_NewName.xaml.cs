/*
 * Dialog that asks for a name, given the names already in use and the names of the document's
 * existing filters. Apply records whether the action is a save or an update and closes with a true
 * result; Cancel closes without one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.Commons.Profiles.UI.ValidationRules;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.UIBehaviours.Extensions;


namespace AlneNex.One.OneFilter.CommonLibrary.UI.Windows;

/// <summary>
///     Interaction logic for UI_NewName.xaml
/// </summary>
public partial class UI_NewName : INewName
{
  private List<string> _filterNames;
  private List<string> _itemsNames;
  private string _newName;
  private SavingMode _savingMode;

  public UI_NewName(Document doc, List<string> existingNames)
  {
    InitializeComponent();
    // OK applies the name, and so does Enter in the name box while OK is enabled.
    okButton.Click += (_, _) => Apply();
    nameTextBox.KeyDown += (sender, args) => OnKeyDown(sender, args, okButton.IsEnabled);

    ItemsNames = existingNames;
    FilterItemsNames = new List<string>(doc.GetExistingFilterNames().Select(a => a.GetName()));
  }

  public List<string> FilterItemsNames
  {
    get => _filterNames;
    set
    {
      _filterNames = value;
      OnPropertyChanged("FilterItemsNames");
    }
  }

  public List<string> ItemsNames
  {
    get => _itemsNames;
    set
    {
      _itemsNames = value;
      OnPropertyChanged("ItemsNames");
    }
  }

  public string NewName
  {
    get => _newName;
    set
    {
      _newName = value;
      OnPropertyChanged("NewName");
    }
  }

  public SavingMode Mode
  {
    get => _savingMode;
    private set => _savingMode = value;
  }

  [BindableMethod("Apply")]
  public void Apply()
  {
    // The button caption decides the mode: the save label gives Save, any other caption gives
    // Update.
    if (okButton.Content.GetContentAsString() == Labels.BTN_SAVE)
      Mode = SavingMode.Save;
    else
      Mode = SavingMode.Update;

    // Setting DialogResult only works when the window was opened with ShowDialog; otherwise WPF
    // throws.
    DialogResult = true;
    Close();
  }

  /// <summary>
  /// Enter in a text box applies the name when it is neither null nor empty; the key is marked
  /// handled even when no name is entered, so it does not reach other handlers.
  /// </summary>
  [BindableMethod("OnKeyDown")]
  public void OnKeyDown(object sender, KeyEventArgs args, bool isEnabled)
  {
    if (!isEnabled)
      return;

    if (sender as TextBox != null)
      if (args.Key == Key.Enter)
      {
        args.Handled = true;

        if (NewName != null)
          if (NewName != "")
            Apply();
      }
  }

  private void btnCancel_Click(object sender, RoutedEventArgs e)
  {
    Close();
  }
}
