/*
 * Lists parameters whose rows are narrowed by a search box, a hide-ticked box and a type combo,
 * all feeding one filter predicate that defers to the view model chosen in the constructor. The
 * grid is bound only when the window loads, and each control change refreshes the default view to
 * re-run the filter. Row checkboxes set CheckForExport on the parameter objects. Callers read the
 * ticks through OrderedParameters and the open-file choice through OpenFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ParaManager.Core.Base;
using Support;

namespace AlneNex.One.ParaManager.UI.Windows
{
    /// <summary>
    /// Interaction logic for ExportToExcel.xaml
    /// </summary>
    public partial class ExportToExcel : AlneNexWindow
    {
        /// <summary>
        /// Starts true and is kept in step with the open-file checkbox by its Checked and Unchecked
        /// handlers.
        /// </summary>
        private bool openFile = true;
        private bool _isFamilyModel = false;
        private readonly ParameterSelectionViewModel vm;

        /// <summary>
        /// 	create an instance of <see cref="ExportToExcel"/>
        /// </summary>
        /// <include file='../../../Docs/AlneNex.One.xml' path='docs/LicensedMembers/member[@name="ExportToExcel_Constructor"]/remarks'/>
        public ExportToExcel(List<Models.ParameterInfo> parameters, bool isFamilyenv, bool toImport = false)
        {
            InitializeComponent();

            if (!isFamilyenv)
            {
                vm = new FamilyParametersViewModel(this);
            }
            else
            {
                vm = new ProjectParametersViewModel(this);
            }
            DataContext = vm;
            vm.Parameters.AddRange(parameters);
            IsFamilyModel = isFamilyenv;
            if (toImport)
            {
                importButton.Content = AlneNex.One.LanguageDictionary.LangDictPM.ImportFromExcel;
                openExcelCheckBox.Visibility = Visibility.Collapsed;
            }
        }

        public bool OpenFile { get => openFile; set => openFile = value; }

        public bool IsFamilyModel { get => _isFamilyModel; set => _isFamilyModel = value; }


        /// <summary>
        /// Builds a new list from the view model's collection each time it is read, so callers get
        /// a snapshot.
        /// </summary>
        public List<Models.ParameterInfo> OrderedParameters => vm.Parameters.ToList();

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Until this runs ItemsSource is null, which is why the refresh handlers check it
            // first.
            parameterGrid.ItemsSource = vm.Parameters;
            parameterGrid.Items.Filter = new Predicate<object>(ParameterFilter);
            paramTypeComboBox.ItemsSource = vm.Bindings.Cast<CmbBase>().ToList();

            // Ticking the box raises its Checked handler, so OpenFile is true on load, also in
            // import mode where the box is hidden.
            openExcelCheckBox.IsChecked = true;
        }

        public bool ParameterFilter(object o)
        {
            var parameter = o as Models.ParameterInfo;
            var searchText = searchBox.Text;
            // Runs per row on each refresh of the default view, reading the search text and the
            // hide-ticked box live and leaving the decision to the view model.
            return vm.FilterParamters(parameter, searchText, hideCheckedCheckBox.IsChecked.GetValueOrDefault(), true);
        }

        private void txtParametersSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (parameterGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(parameterGrid.ItemsSource).Refresh();
            }
        }

        private void CheckAllBox_Checked(object sender, RoutedEventArgs e)
        {
            // Walks the whole source collection, not only the rows the filter shows, so hidden
            // parameters are ticked too.
            var items = parameterGrid.ItemsSource.Cast<Models.ParameterInfo>().ToList();

            for (int i = 0; i < items.Count; i++)
            {
                items[i].CheckForExport = true;
            }
        }

        private void CheckAllBox_Unchecked(object sender, RoutedEventArgs e)
        {
            var items = parameterGrid.ItemsSource.Cast<Models.ParameterInfo>().ToList();
            for (int i = 0; i < items.Count; i++)
            {
                items[i].CheckForExport = false;
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var check = sender as CheckBox;
            if (check != null)
            {
                // Clicking one row's box copies its new state to every selected row, so a
                // multi-row selection can be ticked in one click.
                parameterGrid.SelectedItems.Cast<Models.ParameterInfo>().ToList()
                    .ForEach(x => x.CheckForExport = check.IsChecked.Value);
            }
        }

        private void cbhideCheckedParameters_Click(object sender, RoutedEventArgs e)
        {
            if (parameterGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(parameterGrid.ItemsSource).Refresh();
            }
        }

        private void cmbParamType_DropDownClosed(object sender, System.EventArgs e)
        {
            // Index 0 is treated as the combined entry and 1 and 2 as the single types. Example:
            // with both 1 and 2 ticked, 0 is ticked and shown; with only 2 ticked, 2 is shown;
            // with none ticked, 0 is unticked and shown.
            if (vm.Bindings[1].IsChecked == true)
            {
                if (vm.Bindings[2].IsChecked == true)
                {
                    vm.Bindings[0].IsChecked = true;
                    paramTypeComboBox.SelectedIndex = 0;
                }
                else
                {
                    paramTypeComboBox.SelectedIndex = 1;
                }
            }
            else
            {
                if (vm.Bindings[2].IsChecked == true)
                {
                    paramTypeComboBox.SelectedIndex = 2;
                }
                else
                {
                    vm.Bindings[0].IsChecked = false;
                    paramTypeComboBox.SelectedIndex = 0;
                }
            }

            if (parameterGrid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(parameterGrid.ItemsSource).Refresh();
            }
        }

        private void chkOpenExcel_Checked(object sender, RoutedEventArgs e)
        {
            OpenFile = true;
        }
        private void chkOpenExcel_Unchecked(object sender, RoutedEventArgs e)
        {
            OpenFile = false;
        }
    }
}
