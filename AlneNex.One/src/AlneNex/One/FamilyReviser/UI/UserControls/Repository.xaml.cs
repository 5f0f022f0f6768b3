/*
 * Backs the repository settings grid and its numeric fields. The view model is attached before
 * InitializeComponent so the XAML bindings find it at once, and a selection behavior mirrors the
 * grid's selected rows into its SelectedItems. A committed edit in the third displayed column is
 * rejected, with a message, when the text holds a character from either IllegalName set or an
 * apostrophe. The two numeric boxes accept only digits as typed and are clamped when they lose
 * focus: the count to 1–999 and the subfolder depth to 0–5.
 */
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.FamilyReviser.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;

using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace AlneNex.One.FamilyReviser.UI.UserControls;

/// <summary>
/// Interaction logic for Repository.xaml
/// </summary>
public partial class Repository
{
    public Repository()
    {
        this.DataContext = new RepositoryViewModel(this);
        ((RepositoryViewModel)DataContext).Init();
        InitializeComponent();
        var dgBehaviour = new DataGridSelectionBehavior<RepositoryInfo>();
        BindingOperations.SetBinding(dgBehaviour, DataGridSelectionBehavior<RepositoryInfo>.SelectedItemsProperty, new Binding("SelectedItems"));
        Interaction.GetBehaviors(this.repositoryGrid).Add(dgBehaviour);
    }

    /// <summary>
    /// The header box sets IsEnabled, not a check flag, on every listed repository to match its own
    /// state; an indeterminate state counts as off.
    /// </summary>
    private void chkSelectAllFamiliesClick(object sender, RoutedEventArgs e)
    {
        var chk = sender as CheckBox;
        if (chk != null)
        {
            if (chk.IsChecked == true)
            {
                foreach (var item in repositoryGrid.Items)
                    ((RepositoryInfo)item).IsSelected = true;
            }
            else
            {
                foreach (var item in repositoryGrid.Items)
                    ((RepositoryInfo)item).IsSelected = false;
            }
        }
    }

    private void DgRepositories_OnCellEditEnding(object? sender, DataGridCellEditEndingEventArgs e)
    {
        NameValidator((DataGrid)sender, e);
    }

    /// <summary>
    /// Only committed edits are checked; a cancelled edit, or a cell edited with something other
    /// than a TextBox, passes untouched. DisplayIndex follows the column's on-screen position, so
    /// reordering columns changes which column is checked.
    /// </summary>
    private static void NameValidator(DataGrid dataGrid, DataGridCellEditEndingEventArgs e)
    {
        var ri = (RepositoryInfo?)dataGrid.CurrentItem;
        if (e.EditAction == DataGridEditAction.Commit)
        {
            var currentTextBox = e.EditingElement as TextBox;
            if (currentTextBox == null)
            {
                return;
            }
            DataGridTextColumn? column1 = e.Column as DataGridTextColumn;
            if (column1 != null)
            {
                if (column1.DisplayIndex == 2)
                {
                    if (HasIllegalCharacters(currentTextBox.Text, true))
                    {
                        e.Cancel = true;
                        var cancelCommit = dataGrid.CancelEdit();
                        var cancelEdit = dataGrid.CancelEdit();
                        return;
                    }
                }
            }
            // The apostrophe check runs only when the grid has a current item.
            if (ri != null)
            {
                DataGridTextColumn? column = e.Column as DataGridTextColumn;
                if (column != null)
                {
                    if (column.DisplayIndex == 2)
                    {
                        if (currentTextBox.Text.Contains('\''))
                        {
                            var bl = FamilyReviserModeless.MessageBoxShow(AlneNex.One.FamilyReviser.Properties.Resources.SymbolApostropheCheck, null, MessageBoxButton.OK, MessageBoxImage.Warning);
                            e.Cancel = true;
                            var cancelCommit = dataGrid.CancelEdit();
                            var cancelEdit = dataGrid.CancelEdit();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both IllegalName sets are always scanned, and the message is shown only when showMessage is
    /// true and a character was found.
    /// </summary>
    private static bool HasIllegalCharacters(string name, bool showMessage = false)
    {
        bool illegal = false;
        if (name.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            illegal = true;
        }
        if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
        {
            illegal = true;
        }
        if (illegal & showMessage)
        {
            var bl = FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgNameContainsInvalidPathCharacters, null, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        return illegal;
    }

    private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
    {
        // Swallows each chunk of typed text that contains any non-digit, so signs and letters
        // cannot be typed into the box.
        Regex regex = new Regex("[^0-9]+");
        e.Handled = regex.IsMatch(e.Text);
    }

    private void txtNumber_LostFocus(object sender, RoutedEventArgs e)
    {
        // flag1 stays true unless the text parses to a positive number, and flag3 marks values
        // above 999. Examples: "0" or unparsable text leaves flag1 true and resets the box to 1,
        // "1500" sets flag3 and resets it to 999, and "42" is kept.
        bool flag1 = true;
        bool flag3 = false;
        try
        {
            int num = Convert.ToInt32(numberTextBox.Text);

            if (num > 0)
            {
                flag1 = false;
            }
            if (!flag1 && num > 999)
            {
                flag3 = true;
            }
        }
        catch (Exception ex)
        {
            // A parse failure, including an empty box, is only logged; flag1 stays true, so the
            // reset below still applies.
            LogHelper.Logger.Error(ex);
        }

        if ((numberTextBox.Text == "" | flag1))
        {
            var x = FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgEnterIntegerLessThanThousand, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            numberTextBox.Text = "1";
            return;
        }
            
        if (flag3)
        {
            var x = FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgEnterIntegerLessThanThousand, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            numberTextBox.Text = "999";
        }
    }

    private void txtSubfolderdepth_LostFocus(object sender, RoutedEventArgs e)
    {
        // Same scheme with a lower bound of zero: "0" and "3" are kept, "7" becomes 5, and empty
        // or unparsable text becomes 1, not 0.
        bool flag1 = true;
        bool flag3 = false;
        try
        {
            int num = Convert.ToInt32(subfolderDepthTextBox.Text);

            if (num >= 0)
            {
                flag1 = false;           
            }
            if (!flag1 && num > 5)
            {
                flag3 = true;
            }
        }
        catch (Exception ex)
        {
            LogHelper.Logger.Error(ex);
        }

        if ((subfolderDepthTextBox.Text == "" | flag1))
        {
            var x = FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgEnterIntegerLessThanFive, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            subfolderDepthTextBox.Text = "1";
            return;
        }

        if (flag3)
        {
            var x = FamilyReviserModeless.MessageBoxShow(LangDictFR.MsgEnterIntegerLessThanFive, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            subfolderDepthTextBox.Text = "5";
        }
    }
}
