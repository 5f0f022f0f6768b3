/*
 * Shows categories from CategoriesSource through a filtered default collection view. The view is
 * narrowed by the disciplines ticked in the combo box, by caption search text and, optionally, by
 * hiding categories that already exist. ShouldShowItem is the only filter predicate: each control
 * change refreshes the view, which reruns it per item and writes each item's IsVisible as a side
 * effect. Selection handlers then rebuild SelectedCategories from items that are both visible and
 * selected, so a refresh must precede that rebuild for it to be current.
 */
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.RevitLocalization;
using Support;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.CommonLibrary.UI.Controls
{
    public partial class CategoryNavigator : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because InitCategoriesCmbBox fills
        /// CategoryFilterComboBox, which exists only after the XAML loads. InitCategoriesCmbBox
        /// also reads RevitLocalization.Instance, so Instance must be assigned before any navigator
        /// is created.
        /// </summary>
        public CategoryNavigator()
        {
            this.InitializeComponent();
            this.InitCategoriesCmbBox();
        }

        /// <summary>
        /// Raised with empty EventArgs after the search text changes, the discipline drop-down
        /// closes, or a category or the all box is clicked; toggling the hide-existing box
        /// refreshes without raising it.
        /// </summary>
        public event EventHandler CategorySelected;

        public static readonly DependencyProperty CategoriesSourceProperty = DependencyProperty.Register(nameof (CategoriesSource), typeof (System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel>), typeof (CategoryNavigator), new PropertyMetadata(new PropertyChangedCallback(CategoryNavigator.OnCategoriesSourceChanged)));
        public static readonly DependencyProperty SelectedCategoriesProperty = DependencyProperty.Register(nameof (SelectedCategories), typeof (System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel>), typeof (CategoryNavigator));
        public static readonly DependencyProperty AllCategoriesSelectedProperty = DependencyProperty.Register(nameof (AllCategoriesSelected), typeof (bool), typeof (CategoryNavigator));
        public System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel> CategoriesSource
        {
            get => (System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel>) this.GetValue(CategoriesSourceProperty);
            set => this.SetValue(CategoriesSourceProperty, value);
        }

        public System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel> SelectedCategories
        {
            get => (System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel>) this.GetValue(SelectedCategoriesProperty);
            set => this.SetValue(SelectedCategoriesProperty, value);
        }

        public bool AllCategoriesSelected
        {
            get => (bool) this.GetValue(AllCategoriesSelectedProperty);
            set => this.SetValue(AllCategoriesSelectedProperty, value);
        }

        /// <summary>
        /// Sets ShouldShowItem as the Filter of the collection's default view and binds the tree to
        /// that view, so CategoryTree.Items afterwards holds only items that pass. The default view
        /// is shared per collection instance, so other bindings to the same collection see the same
        /// filter.
        /// </summary>
        private static void OnCategoriesSourceChanged(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            if (!(d is CategoryNavigator categoryNavigator))
                return;
            ICollectionView defaultView = CollectionViewSource.GetDefaultView(categoryNavigator.CategoriesSource);
            defaultView.Filter = new Predicate<object>(categoryNavigator.ShouldShowItem);
            categoryNavigator.CategoryTree.ItemsSource = defaultView;
        }

        private void txtSearchCategory_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Refresh reruns the filter and updates IsVisible, but SelectedCategories is not
            // rebuilt here and keeps its previous contents until a checkbox is clicked.
            CollectionViewSource.GetDefaultView(this.CategoryTree.ItemsSource).Refresh();
            if (this.CategorySelected == null)
                return;
            this.CategorySelected(this, new EventArgs());
        }

        /// <summary>
        /// Iterates CategoryTree.Items, which is the filtered view, so only shown categories are
        /// ticked or cleared and hidden ones keep their state. With two of five shown, ticking the
        /// box selects those two, and SelectedCategories becomes exactly those two.
        /// </summary>
        private void chkAllCategory_Click(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                if (checkBox.IsChecked.GetValueOrDefault())
                {
                    foreach (ICategoryViewModel categoryViewModel in this.CategoryTree.Items)
                        categoryViewModel.IsSelected = true;
                }
                else
                {
                    foreach (ICategoryViewModel categoryViewModel in this.CategoryTree.Items)
                        categoryViewModel.IsSelected = false;
                }
                // Assigns a new collection instead of editing the old one; the IsVisible values it
                // reads were set by the last filter run.
                this.SelectedCategories = new System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel>(this.CategoriesSource.Where<ICategoryViewModel>(a => a.IsVisible && a.IsSelected));
                if (this.CategorySelected == null)
                    return;
                this.CategorySelected(this, new EventArgs());
            }
        }

        /// <summary>
        /// The null check covers a control whose CategoriesSource was never set.
        /// </summary>
        private void cbhideExistingCats_Click(object sender, RoutedEventArgs e)
        {
            if (this.CategoryTree.ItemsSource == null)
                return;
            CollectionViewSource.GetDefaultView(this.CategoryTree.ItemsSource).Refresh();
        }

        private void CmbFilter_DropDownClosed(object sender, EventArgs e)
        {
            CollectionViewSource.GetDefaultView(this.CategoryTree.ItemsSource).Refresh();
            if (this.CategorySelected == null)
                return;
            this.CategorySelected(this, new EventArgs());
        }

        /// <summary>
        /// ToggleButton updates IsChecked, and through the binding IsSelected, before Click is
        /// raised, so the rebuilt collection already reflects the clicked box.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            this.SelectedCategories = new System.Collections.ObjectModel.ObservableCollection<ICategoryViewModel>(this.CategoriesSource.Where<ICategoryViewModel>(a => a.IsVisible && a.IsSelected));
            if (this.CategorySelected == null)
                return;
            this.CategorySelected(this, new EventArgs());
        }

        /// <summary>
        /// Clears IsSelected only on items currently in SelectedCategories. The collection keeps
        /// those items, the view is not refreshed and CategorySelected is not raised.
        /// SelectedCategories must be non-null.
        /// </summary>
        public void Reset()
        {
            this.AllCategoryCheckBox.IsChecked = new bool?(false);
            this.HideExistingCheckBox.IsChecked = new bool?(false);
            foreach (ICategoryViewModel categoryViewModel in this.SelectedCategories)
                categoryViewModel.IsSelected = false;
        }

        /// <summary>
        /// An item passes only if one of its CategoryType entries equals the integer text of a ticked
        /// discipline. If search text is present, its Name must also contain that text, compared
        /// ordinally and case-sensitively. If hide-existing is ticked, IsExisted must be false.
        /// When no discipline is ticked, nothing passes. Example: ticked values "All" and 2 give
        /// the terms ["2"], so a category with CategoryType ["2","5"] and name "Walls" passes for
        /// the search "Wal" but not for "wal".
        /// </summary>
        internal bool ShouldShowItem(object item)
        {
            ICategoryViewModel category = item as ICategoryViewModel;
            if (category == null)
                return false;
            List<string> SearchTerms = new List<string>();
            List<object> typeText = this.CategoryFilterComboBox.SelectedItems.Values.ToList<object>();
            if (typeText.Contains("All"))
                typeText.Remove("All");
            foreach (object obj in typeText)
                SearchTerms.Add(Convert.ToInt32(obj).ToString());
            bool isVisible = false;
            if (category.CategoryType.Any<string>(path => SearchTerms.Contains(path)))
                isVisible = true;
            if (isVisible && !string.IsNullOrWhiteSpace(this.SearchTextBox.Text))
                isVisible = category.Name.Contains(this.SearchTextBox.Text);
            if (isVisible)
            {
                bool? isChecked = this.HideExistingCheckBox.IsChecked;
                if (isChecked.GetValueOrDefault())
                    isVisible = !category.IsExisted;
            }
            category.IsVisible = isVisible;
            return isVisible;
        }

        /// <summary>
        /// Builds display-text-to-value pairs: the localized annotation symbols title maps to
        /// "All", then each listed Disciplines member maps from an English label to its integer
        /// value. Enum members without a case are skipped, and Dictionary.Add throws if two labels
        /// coincide.
        /// </summary>
        private void InitCategoriesCmbBox()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                {
                    AlneNex.One.OneFilter.CommonLibrary.RevitLocalization.RevitLocalization.Instance.AnnotationSymbolsValue,
                    "All"
                }
            };
            foreach (Disciplines disciplines in Enumerable.Cast<Disciplines>(Disciplines.GetValues(typeof (Disciplines))).ToList<Disciplines>())
            {
                switch (disciplines)
                {
                    case Disciplines.General:
                        dictionary.Add("General", (int) disciplines);
                        continue;
                    case Disciplines.Structure:
                        dictionary.Add("Structural", (int) disciplines);
                        continue;
                    case Disciplines.Architecture:
                        dictionary.Add("Architectural", (int) disciplines);
                        continue;
                    case Disciplines.Mechanical:
                        dictionary.Add("Mechanical", (int) disciplines);
                        continue;
                    case Disciplines.Electrical:
                        dictionary.Add("Electrical", (int) disciplines);
                        continue;
                    case Disciplines.Piping:
                        dictionary.Add("Plumbing", (int) disciplines);
                        continue;
                    case Disciplines.Infrastructure:
                        dictionary.Add("Infrastructure", (int) disciplines);
                        continue;
                    default:
                        continue;
                }
            }
            this.CategoryFilterComboBox.ItemsSource = dictionary;
            this.CategoryFilterComboBox.SelectedItems = new Dictionary<string, object>(dictionary);
        }

        /// <summary>
        /// Loaded can fire again whenever the control re-enters a visual tree, so these calls may
        /// run more than once per instance.
        /// </summary>
        private void catnavcontrol_Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
        }
    }
}
