/*
 * Shows a modal picker over a list of CategoryInfo items and ticks them through their isSelected
 * flag. The constructor drops one category by Id, records which items are ticked in checkCats,
 * binds the grid through the CategoryFilter predicate and builds the built-in groups.
 * Window_Loaded then appends the stored groups and fills the discipline combo. Search, checkbox
 * and combo handlers rebind or refresh the grid, and each tick change ends in UpdateUI. On close,
 * a cancel restores the recorded ticks, and after OK btnOkClicked stays true only if the ticked
 * set differs from that record.
 */
using AlneNex.One.Commons;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for CategoriesWindow.xaml
    /// </summary>
    public partial class CategoriesWindow : AlneNexWindow
    {
        /// <summary>
        /// Record of the items that were ticked when the window opened. Window_Closed compares
        /// against it, and ResetCheckedCats restores from it.
        /// </summary>
        public List<CategoryInfo> checkCats { get; set; }
        /// <summary>
        /// Every category the window works on, after the constructor's Id filter. Ticks are written
        /// to these items' isSelected.
        /// </summary>
        public List<CategoryInfo> allCats { get; set; }
        /// <summary>
        /// Built-in groups come first, flagged isGroupEnabled, and stored user groups follow. The
        /// Save and delete handlers persist only the unflagged ones.
        /// </summary>
        public List<CategoryGroup> CategoryGroups { get; private set; }
        /// <summary>
        /// Set by the OK button, then recomputed in Window_Closed so that, once the window is shut,
        /// true means OK was pressed and the ticked set changed.
        /// </summary>
        public bool btnOkClicked { get; set; }

        /// <summary>
        /// Blocks until the window closes and returns btnOkClicked (OK pressed and the ticked set
        /// changed); the ticks are on the items passed in.
        /// </summary>
        internal static bool? OpenDialog(List<CategoryInfo> categories)
        {
            CategoriesWindow wnd = new CategoriesWindow(categories);
            wnd.ShowDialog();
            return wnd.btnOkClicked;
        }

        public CategoriesWindow(List<CategoryInfo> categories)
        {

            InitializeComponent();
            ThemeAware.Attach(this, MainManager.changeableTheme);
            // Removes the category with this Id value before anything else is built, so it never
            // appears in the grid, the groups or the comparison on close.
            categories = categories.Where(a => a.Id != -2000150).ToList();
            this.allCats = categories;

            // Built from the same items as allCats, so it records which objects were ticked at the
            // start.
            this.checkCats = categories
                .Where(a => a.isSelected == true)
                .ToList();

            // The grid shows allCats passed through CategoryFilter, so only rows that pass the
            // search and checkbox filters appear.
            this.CategoriesGrid.ItemsSource = this.allCats;
            this.CategoriesGrid.Items.Filter = CategoryFilter;

            var categoryGroups = new List<CategoryGroup>();

            // The "All" group only serves as the initial combo selection (index 0). It has no
            // category list set here.
            categoryGroups.Add(new CategoryGroup()
            {
                GroupName = "All",
                isGroupEnabled = true,
                index = 0,
                isSelected = true
            });
            // Each built-in group is flagged isGroupEnabled, which keeps it out of persistence and
            // blocks its deletion.
            categoryGroups.Add(new CategoryGroup()
            {
                GroupName = "<" + CatFilterInP.Type + ">",
                CategoriesRevit = categories,
                isGroupEnabled = true
            });
            categoryGroups.Add(new CategoryGroup()
            {
                GroupName = "Architecture",
                CategoriesRevit = categories.Where(a => a.revitDiscipline ==  CategoryDiscipline.Architecture).ToList(),
                isGroupEnabled = true
            });
            categoryGroups.Add(new CategoryGroup()
            {
                GroupName = "Electrical",
                CategoriesRevit = categories.Where(a => a.revitDiscipline == CategoryDiscipline.Electrical).ToList(),
                isGroupEnabled = true
            });
            categoryGroups.Add(new CategoryGroup()
            {
                GroupName = "Mechanical",
                CategoriesRevit = categories.Where(a => a.revitDiscipline == CategoryDiscipline.Mechanical).ToList(),
                isGroupEnabled = true
            });
            categoryGroups.Add(new CategoryGroup()
            {
                GroupName = "Piping",
                CategoriesRevit = categories.Where(a => a.revitDiscipline == CategoryDiscipline.Piping).ToList(),
                isGroupEnabled = true
            });
            categoryGroups.Add(new CategoryGroup()
            {
                GroupName = "Structure",
                CategoriesRevit = categories.Where(a => a.revitDiscipline == CategoryDiscipline.Structure).ToList(),
                isGroupEnabled = true
            });

            this.CategoryGroups = categoryGroups;

            // Sets the count label for the rows visible at start.
            UpdateUI();
        }     

        private void cmbSelectCategoryGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            var combo = sender as ComboBox;
            CategoryGroup selectedCategoryGroup = this.GroupComboBox.SelectedItem as CategoryGroup;

            if (selectedCategoryGroup != null && combo != null)
            {
                // Ticks are replaced only while the drop-down is open, that is, when the user
                // picks a group. The programmatic selections made after save or delete leave the
                // ticks alone.
                if (combo.IsDropDownOpen == true)
                {
                    // Ticks exactly the categories whose Id appears in the chosen group and
                    // unticks all others, including rows hidden by the current filter.
                    this.allCats.ForEach(a => a.isSelected = selectedCategoryGroup.CategoriesRevit.Select(c => c.Id).Contains(a.Id));
                }

            }


            UpdateUI();
        }

        /// <summary>
        /// Acts only on the rows currently shown in the grid, so categories hidden by search or
        /// filters keep their ticks.
        /// </summary>
        private void CheckBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            var catsviz = CategoriesGrid.Items.Cast<CategoryInfo>().ToList();
            for (int i = 0; i < catsviz.Count; i++)
            {
                catsviz[i].isSelected = true;
            }
            UpdateUI();
        }

        private void CheckBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            var catsviz = CategoriesGrid.Items.Cast<CategoryInfo>().ToList();
            for (int i = 0; i < catsviz.Count; i++)
            {
                catsviz[i].isSelected = false;
            }
            UpdateUI();
        }

        /// <summary>
        /// Counts ticks among the visible grid rows only. For example, if 10 rows pass the filter
        /// and 3 of them are ticked, the label reads "Selected 3" however many hidden items are
        /// ticked.
        /// </summary>
        private void UpdateUI()
        {
            var catsviz = CategoriesGrid.Items.Cast<CategoryInfo>().ToList();
            int selected = catsviz.Count(p => p.isSelected == true);
            this.CountLabel.Content = "Selected " + selected;
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {

            CheckBox temp = sender as CheckBox;

            if (temp != null)
            {
                // Copies the clicked box's state to every selected grid row, so the user can tick
                // or untick a multi-row selection with one click.
                this.CategoriesGrid.SelectedItems.Cast<CategoryInfo>().ToList().ForEach(a => a.isSelected = temp.IsChecked);

                UpdateUI();
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.btnOkClicked = true;
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing without OK puts each item's tick back to its state at open.
            if(this.btnOkClicked == false)
            {
                this.allCats.ForEach(ResetCheckedCats);
                return;
            }

            // Sets btnOkClicked by comparing the ticked set with checkCats. For example, if A and
            // B were ticked at open and A and C now: the counts match (2 and 2), C is not in
            // checkCats, so the flag stays true. With A and B again, every item is found and the
            // flag ends false. With only A, the counts differ and the loop is skipped, so the flag
            // stays true.
            var selectedCats = this.allCats.Where(x => x.isSelected == true).ToList();
           
            if(selectedCats.Count == this.checkCats.Count)
            {
                this.btnOkClicked = false;
                foreach (var item in selectedCats)
                {
                    if (this.checkCats.Contains(item) == false)
                    {
                        this.btnOkClicked = true;
                        break;
                    }
                    this.btnOkClicked = false;
                }
            }

        }
        /// <summary>
        /// Ticks an item exactly when it was in the set recorded at open.
        /// </summary>
        private void ResetCheckedCats(CategoryInfo a)
        {
            if (this.checkCats.Contains(a))
            {
                a.isSelected = true;
            }
            else
            {
                a.isSelected = false;
            }
        }

        /// <summary>
        /// Grid filter predicate. A row passes when the search box is blank or the name matches the
        /// query. It is then dropped if "Hide existing" is checked and the row is not ticked, or if
        /// "Show subcategories" is unchecked and the category has a parent.
        /// </summary>
        public bool CategoryFilter(object o)
        {
            CategoryInfo category = (CategoryInfo)o;

            string query = this.SearchBox.Text;
            bool flag = string.IsNullOrWhiteSpace(query) || StringMatcher.ContainsIgnoreCase(category.Name, query);
            if (flag)
            {
                
                if(this.HideExistingCheckBox.IsChecked == true)
                {
                    if(category.isSelected == false)
                    {
                        flag = false;
                    }
                }
               
                if (this.ShowSubCategoriesCheckBox.IsChecked == false)
                {
                    if (category.haveParent)
                    {
                        flag = false;
                    }
                }
                
            }

            return flag;
        }

        private void txtCategoriesSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Re-runs CategoryFilter on the grid's default view, which keeps the current list
                // and applies the new search text.
                CollectionViewSource.GetDefaultView(this.CategoriesGrid.ItemsSource).Refresh();
            }
            catch (Exception ex)
            {

                this.ShowConfigurationError(ex);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the existing group names. Only a non-blank name it returns
            // creates a group.
            var viewgroupName = new SaveProfile(this.CategoryGroups.Select(a => a.GroupName).ToList());
            
            var result = viewgroupName.ShowDialog();
            
            if (String.IsNullOrWhiteSpace(viewgroupName.ProfileName) == false)
            {
                // The new group captures every ticked item in allCats, hidden rows included, and
                // is not flagged isGroupEnabled, so it is persisted and can be deleted.
                this.CategoryGroups.Add(new CategoryGroup()
                {
                    GroupName = (viewgroupName.ProfileName),
                    CategoriesRevit = this.allCats.Where(a => a.isSelected == true).ToList()
                });

                bool flag = ParameterGroupFilters.SaveCategoryGroups(this.CategoryGroups.Where(a => !a.isGroupEnabled).ToList());
                this.GroupComboBox.ItemsSource = this.CategoryGroups.Cast<CmbBase>().ToList();
                // Selects the new last entry. The drop-down is closed, so the selection handler
                // does not change any ticks.
                this.GroupComboBox.SelectedIndex= this.CategoryGroups.Count - 1;
            }


        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var validPrefList = ParameterGroupFilters.GetCategoryGroups();
            if (validPrefList != null)
            {
                // Stored groups go after the built-ins, so the built-ins keep their positions,
                // with "All" at index 0.
                this.CategoryGroups.AddRange(validPrefList);
            }
            this.GroupComboBox.ItemsSource = this.CategoryGroups.Cast<CmbBase>().ToList();

            AddDisciplineFilter(this.CategoryFilterComboBox);

        }

        /// <summary>
        /// Fills the discipline combo with display names mapped to enum values as ints, plus a
        /// leading entry mapped to "All", then starts with every entry selected.
        /// </summary>
        public void AddDisciplineFilter(MultiSelectComboBox comboBox)
        {
            var comboSource = new Dictionary<string, object>();
            comboSource.Add(String.Format("<{0}>", CatFilterInP.Type), "All");
            foreach (CategoryDiscipline item in Enum.GetValues(typeof(CategoryDiscipline)).Cast<CategoryDiscipline>().ToList())
            {
                switch (item)
                {
                    case CategoryDiscipline.Undefined:
                        comboSource.Add("Undefined", (int)item);
                        break;
                    case CategoryDiscipline.Architecture:
                        comboSource.Add("Architecture", (int)item);
                        break;
                    case CategoryDiscipline.Electrical:
                        comboSource.Add("Electrical", (int)item);
                        break;
                    case CategoryDiscipline.Mechanical:
                        comboSource.Add("Mechanical", (int)item);
                        break;
                    case CategoryDiscipline.Piping:
                        comboSource.Add("Piping", (int)item);
                        break;
                    case CategoryDiscipline.Structure:
                        comboSource.Add("Structure", (int)item);
                        break;
                    case CategoryDiscipline.Dynamo:
                        comboSource.Add("Dynamo", (int)item);
                        break;
                    default:
                        break;
                }
            }

            comboBox.ItemsSource = comboSource;
            // Uses a separate copy of the source dictionary, so the selected set is not the same
            // object as the items.
            var filtersInd = new Dictionary<string, object>(comboSource);
            comboBox.SelectedItems = filtersInd;
          
        }

        private void CmbFilter_DropDownClosed(object sender, EventArgs e)
        {
            MultiSelectComboBox comboDiscipline = sender as MultiSelectComboBox;
            if (comboDiscipline != null)
            {
                // When nothing is selected, an empty list is bound and the grid shows no rows.
                if (comboDiscipline.SelectedItems.Count == 0)
                {
                    this.CategoriesGrid.ItemsSource = new List<CategoryInfo>();
            this.CategoriesGrid.Items.Filter = CategoryFilter;
                    return;
                }
                var selectedDiscipline = comboDiscipline.SelectedItems.Values.OfType<int>().Select(v => (CategoryDiscipline)v).ToList();
                // Keeps only the categories whose discipline is among the selected values, then
                // applies CategoryFilter on top.
                var newviewcats = this.allCats.Where(x => selectedDiscipline.Contains(x.revitDiscipline)).ToList();
                this.CategoriesGrid.ItemsSource = newviewcats;
            this.CategoriesGrid.Items.Filter = CategoryFilter;
            }

        }

        private void cbshowSubCats_Click(object sender, RoutedEventArgs e)
        {
            // Rebinds the full allCats, so the grid goes back to all disciplines and the filter
            // runs again with the new checkbox state.
            this.CategoriesGrid.ItemsSource = this.allCats;
            this.CategoriesGrid.Items.Filter = CategoryFilter;
        }

        private void btnDeleteCategoryGroup_Click(object sender, RoutedEventArgs e)
        {
            var sel = (sender as Button).DataContext;
            
            if(sel  == null)
            {
                return;
            }
            CategoryGroup selected = (sel as CategoryGroup);
            CategoryGroup selectedCmb = (this.GroupComboBox.SelectedItem as CategoryGroup);
            // Built-in groups cannot be removed. The user gets a warning instead.
            if (selected.isGroupEnabled)
            {
                RevitTaskDialog.ShowWarning("Category group could not be deleted! It is needed for functionality.");
                return;
            }
            var yesNoWnd = new YesNoWindow("Are you sure you want to delete this category group?");

            yesNoWnd.SetWindowIcon(this);
            yesNoWnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var dresult = yesNoWnd.ShowDialog();
            if (dresult == true)
            {
                if (this.CategoryGroups.Remove(selected))
                {
                    bool flag = ParameterGroupFilters.SaveCategoryGroups(this.CategoryGroups.Where(a => !a.isGroupEnabled).ToList());
                    // The combo is rebound, so the previous selection is restored afterwards. If
                    // the deleted group was selected, index 0 ("All") is chosen. Otherwise the
                    // earlier group is selected again if it still exists.
                    this.GroupComboBox.ItemsSource = this.CategoryGroups.Cast<CmbBase>().ToList();

                    if(selected == selectedCmb)
                    {
                        this.GroupComboBox.SelectedIndex = 0;
                    }
                    else if(selectedCmb != null)
                    {
                        if(this.CategoryGroups.Contains(selectedCmb))
                        {
                            this.GroupComboBox.SelectedItem = selectedCmb;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Both Hide existing handlers rebind the full allCats, so CategoryFilter runs again with
        /// the new state of the checkbox.
        /// </summary>
        private void cbhideExistingCats_Unchecked(object sender, RoutedEventArgs e)
        {
            this.CategoriesGrid.ItemsSource = this.allCats;
            this.CategoriesGrid.Items.Filter = CategoryFilter;
        }

        private void cbhideExistingCats_Checked(object sender, RoutedEventArgs e)
        {
            this.CategoriesGrid.ItemsSource = this.allCats;
            this.CategoriesGrid.Items.Filter = CategoryFilter;
        }
    }
}
