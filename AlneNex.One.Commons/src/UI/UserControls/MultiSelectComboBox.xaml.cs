/*
 * Drives a read-only editable ComboBox whose rows are check boxes bound to EnumInfo entries, and
 * keeps three things in step: the internal items collection shown in the list, the SelectedItems
 * dictionary exposed to bindings, and the summary Text shown in the box. Entries come from
 * ItemsSource keys or, when that is null, from Items, and changing either property rebuilds the
 * list. A click passes through the select-all and single-choice rules, then UpdateSelectedItems,
 * DisplayText and a fresh SelectedItems instance. An outside change to SelectedItems flows back
 * through SyncSelectedItems and DisplayText.
 */
using AlneNex.One.Commons.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.Commons.UI.UserControls
{
    /// <summary>
    /// Interaction logic for MultiSelectComboBox.xaml
    /// </summary>
    public partial class MultiSelectComboBox : UserControl
    {
        #region Properties

        // Observable collection of Items used to display the checkboxes
        private ObservableCollection<EnumInfo> items;

        #region IsFirstNodeSelectAll

        /// <summary>
        /// When true, the first entry acts as a select-all row: ticking it sets the rest, it is
        /// ticked only while all others are, and a ticked first row alone makes up the summary. It
        /// is a plain field-backed property, so changing it does not reload or redraw the list.
        /// </summary>
        public bool IsFirstNodeSelectAll
        {
            get { return isFirstNodeSelectAll; }
            set { isFirstNodeSelectAll = value; }
        }

        #endregion IsFirstNodeSelectAll

        private bool isFirstNodeSelectAll = false;



        #region Property : AllowMultipleSelection

        /// <summary>
        /// When false, a click unticks every entry except the clicked one.
        /// </summary>
        public bool AllowMultipleSelection
        {
            get { return _allowMultipleSelection; }
            set { _allowMultipleSelection = value; }
        }
        private bool _allowMultipleSelection = true;

        #endregion





        #region Property : AppendText

        /// <summary>
        /// Separator written after each name when IsFirstNodeSelectAll is false; the constructor
        /// sets it to a comma. DisplayText strips its characters from the end of the summary, and
        /// strips nothing when it is empty.
        /// </summary>
        public string AppendText
        {
            get { return _appendText; }
            set { _appendText = value; }
        }
        private string _appendText;

        #endregion





        #region Event : DropDownClosed

        /// <summary>
        /// Re-raised with this control as sender when the inner ComboBox closes its list.
        /// </summary>
        public event EventHandler DropDownClosed;

        #endregion

        #region Event : OnCheckBox Click
        /// <summary>
        /// Raised last in CheckBox_Click, after selection and summary are updated, with the clicked
        /// CheckBox as sender.
        /// </summary>
        public event EventHandler OnCheckBoxClick;
        #endregion

        #region Property : Items

        /// <summary>
        /// Used only when ItemsSource is null; its EnumInfo objects are added to the list as they
        /// are, so ticking a row changes IsSelected on the caller's objects.
        /// </summary>
        public List<EnumInfo> Items
        {
            get { return (List<EnumInfo>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register(
                "Items", typeof(List<EnumInfo>), typeof(MultiSelectComboBox),
                new PropertyMetadata(null, new PropertyChangedCallback(OnItemsSourceChanged)));

        #endregion



        #region Property : ContentPadding
        public Thickness ContentPadding
        {
            get { return (Thickness)GetValue(ContentPaddingProperty); }
            set { SetValue(ContentPaddingProperty, value); }
        }

        public static readonly DependencyProperty ContentPaddingProperty =
            DependencyProperty.Register(
                "ContentPadding", typeof(Thickness), typeof(MultiSelectComboBox),
                new UIPropertyMetadata(new Thickness(2, 0, 0, 0)));


        #endregion





        #region Property : Text

        /// <summary>
        /// Shown in the ComboBox through the XAML binding; DisplayText overwrites it on every
        /// recompute.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text", typeof(string), typeof(MultiSelectComboBox), new UIPropertyMetadata(string.Empty));

        #endregion





        #region Property : DefaultText
        /// <summary>
        /// Shown instead of the summary when no entry is ticked.
        /// </summary>
        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.Register(
                "DefaultText",
                typeof(string),
                typeof(MultiSelectComboBox),
                new UIPropertyMetadata(string.Empty));
        #endregion


        #region Property : CornerRadius
        public string CornerRadius
        {
            get { return (string)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                "CornerRadius",
                typeof(string),
                typeof(MultiSelectComboBox));
        #endregion

        #endregion




        #region On Items Source Changed

        /// <summary>
        /// Shared by Items and ItemsSource, so setting either one rebuilds the whole list.
        /// </summary>
        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (MultiSelectComboBox)d;
            control.LoadItems();
        }

        #endregion





        #region On Selected Items Changed

        /// <summary>
        /// Also runs for the copy CheckBox_Click assigns, so after each click the ticks are
        /// re-derived from the dictionary keys.
        /// </summary>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (MultiSelectComboBox)d;
            control.SyncSelectedItems();
            control.DisplayText();
        }

        #endregion






        #region Public constructor

        public MultiSelectComboBox()
        {
            InitializeComponent();
            items = new ObservableCollection<EnumInfo>();
            this.AppendText = ",";
        }

        #endregion





        #region On Check Box Click

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            if (IsFirstNodeSelectAll)
            {
                // The click has already flipped the check box and, through its two-way IsChecked
                // binding, the first entry's IsSelected, so that new state is copied to every
                // other entry.
                if (checkBox.Content.ToString().Equals(items[0].Name))
                {
                    items.Skip(1).ToList().ForEach(w => w.IsSelected = items[0].IsSelected);
                }
                else
                {
                    // For any other row, count the ticked entries other than the first. With
                    // select-all plus three entries, all three ticked gives 3, equal to Count - 1,
                    // so the first row is ticked; two ticked gives 2, so it is unticked.
                    int count = 0;
                    foreach (var item in items)
                    {
                        if (item.IsSelected.GetValueOrDefault())
                        {
                            if (!item.Name.Equals(items[0].Name))
                            {
                                count++;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    if (count == items.Count - 1)
                    {
                        items[0].IsSelected = true;
                    }
                    else
                    {
                        items[0].IsSelected = false;
                    }
                }
            }

            if (!AllowMultipleSelection)
            {
                EnumInfo enumInfo = checkBox.Tag as EnumInfo;
                if (enumInfo != null)
                {
                    // The Select runs only because ToList enumerates it. Except uses EnumInfo's
                    // default equality.
                    items.Except(new List<EnumInfo>() { enumInfo }).Select(_ =>
                    {
                        _.IsSelected = false;
                        return _;
                    }).ToList();
                }
            }

            // The dictionary is rebuilt in place, so a copy is assigned afterwards: only a new
            // instance counts as a property change, which notifies bindings and runs
            // OnSelectedItemsChanged.
            UpdateSelectedItems();
            DisplayText();
            SelectedItems = new Dictionary<string, object>(SelectedItems);
            OnCheckBoxClick?.Invoke(sender, e);
        }
        #endregion

        private void SyncSelectedItems()
        {
            // Clears every tick and then ticks the entries whose Code matches a key; keys with no
            // matching entry are ignored. Nothing happens when ItemsSource is null or the list is
            // empty, so lists built from Items keep their own ticks.
            if (ItemsSource != null && items.Any())
            {
                items.ToList().ForEach(_ => { _.IsSelected = false; return; });
                if (SelectedItems != null)
                {
                    foreach (var selectedItem in SelectedItems)
                    {
                        var item = items.FirstOrDefault(_ => _.Code == selectedItem.Key);
                        if (item != null)
                            item.IsSelected = true;
                    }
                }

                // The select-all row is recomputed from the other rows, whatever its own key said.
                if (IsFirstNodeSelectAll)
                {
                    if (items.Skip(1).Count(_ => _.IsSelected == true) == items.Count - 1)
                    {
                        items[0].IsSelected = true;
                    }
                    else
                        items[0].IsSelected = false;
                }
            }
        }

        private void LoadItems()
        {
            // ItemsSource wins over Items. Each key becomes both Code and Name, so displayed names
            // and SelectedItems keys are the same strings. The ItemsSource path reapplies
            // SelectedItems before refreshing the summary; the Items path refreshes it directly.
            items.Clear();
            if (ItemsSource != null)
            {
                foreach (var sourceItem in ItemsSource)
                {
                    EnumInfo enumInfo = new EnumInfo();
                    enumInfo.Code = sourceItem.Key;
                    enumInfo.Name = sourceItem.Key;
                    items.Add(enumInfo);
                }
                SyncSelectedItems();
                DisplayText();
            }
            else if (Items != null)
            {
                foreach (EnumInfo item in Items)
                {
                    items.Add(item);
                }
                DisplayText();
            }
            // The same collection instance is assigned on every load, after being cleared and
            // refilled above.
            DropDownBox.ItemsSource = items;
        }





        #region Items Source

        public Dictionary<string, object> ItemsSource
        {
            get { return (Dictionary<string, object>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                "ItemsSource", typeof(Dictionary<string, object>), typeof(MultiSelectComboBox),
                new PropertyMetadata(null, new PropertyChangedCallback(OnItemsSourceChanged)));
        #endregion





        #region Selected Items

        public Dictionary<string, object> SelectedItems
        {
            get { return (Dictionary<string, object>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(
                "SelectedItems", typeof(Dictionary<string, object>), typeof(MultiSelectComboBox),
                new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemsChanged)));
        #endregion






        #region Custom Select Items

        public Dictionary<string, object> CustomSelectedItems
        {
            get
            {
                // When the key "All" is present in select-all mode, this returns a new dictionary
                // without the first enumerated pair; otherwise it returns SelectedItems itself.
                if (IsFirstNodeSelectAll)
                {
                    if (SelectedItems != null && SelectedItems.ContainsKey("All"))
                        return SelectedItems.Skip(1).ToDictionary(k => k.Key, v => v.Value);
                }
                return SelectedItems;
            }
        }
        #region Selected Items

        /// <summary>
        /// Collects the checked items into SelectedItems.
        /// </summary>
        private void UpdateSelectedItems()
        {
            Dictionary<string, object> selectedItems = SelectedItems ?? new Dictionary<string, object>();
            // Clearing happens before the ItemsSource check, so a list built from Items always
            // leaves SelectedItems empty.
            selectedItems.Clear();

            if (ItemsSource == null || ItemsSource.Count == 0)
            {
                SelectedItems = selectedItems;
                return;
            }

            foreach (EnumInfo item in items)
            {
                if (item.IsSelected == true)
                {
                    // Name equals the ItemsSource key set in LoadItems, so the lookup finds the
                    // value; a ticked select-all row is added like any other.
                    selectedItems.Add(item.Name, ItemsSource[item.Name]);
                }
            }
            SelectedItems = selectedItems;

        }

        #endregion





        #region DisplayText

        private void DisplayText()
        {
            if (SelectedItems == null && Items == null)
            {
                return;
            }
            StringBuilder selectTexts = new StringBuilder();
            foreach (EnumInfo item in items)
            {
                if (item.IsSelected == true)
                {
                    // A ticked select-all row wins: the builder is reset and the summary is just
                    // its name.
                    if (IsFirstNodeSelectAll && item.Name.Equals(items[0].Name))
                    {
                        selectTexts = new StringBuilder();
                        selectTexts = selectTexts.Append(items[0].Name);
                        break;
                    }
                    else
                    {
                        // Otherwise the names are joined. With AppendText "," and entries A and C
                        // ticked, the builder holds "A,C,". In select-all mode a comma is always
                        // used and the first row is skipped.
                        if (!IsFirstNodeSelectAll)
                        {
                            selectTexts = selectTexts.Append(item.Name);
                            selectTexts = selectTexts.Append(this.AppendText);
                        }
                        else
                        if (!item.Name.Equals(items[0].Name))
                        {
                            selectTexts = selectTexts.Append(item.Name);
                            selectTexts = selectTexts.Append(',');
                        }
                    }
                }
            }
            // TrimEnd removes every trailing separator character, turning "A,C," into "A,C".
            this.Text = string.IsNullOrEmpty(this.AppendText) ? selectTexts.ToString() : selectTexts.ToString().TrimEnd(this.AppendText.ToCharArray());
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = this.DefaultText;
            }
        }

        #endregion





        #region Drop Down Was Closed

        /// <summary>
        /// MultiSelectCombo_DropDownClosed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MultiSelectCombo_DropDownClosed(object sender, EventArgs e)
        {
            if (DropDownClosed != null)
            {
                DropDownClosed(this, e);
            }
        }

        #endregion

        #endregion
    }
}
