/*
 * Hosts the dialog for linking workbooks and picks its mode by constructor. The one-argument form
 * binds an AddBulkViewModel for adding entries. The form that also takes a selected entry binds an
 * UpdateViewModel for editing that entry. Both view models receive the existing tables list. The
 * hyperlink opens its target in the default browser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.Internationalized;
using AlneNex.One.TableGen.ViewModels;
using DatabaseLayer = AlneNex.One.TGDatabaseLayer;


namespace AlneNex.One.TableGen.UI
{
    /// <summary>
    /// Interaction logic for AddOrUpdateExcelWindow.xaml
    /// </summary>
    public partial class AddOrUpdateExcelWindow : AlneNexWindow
    {
        public AddOrUpdateExcelWindow(List<DatabaseLayer.SelectedExcel> existingTables)
        {
            InitializeComponent();
            DataContext = new AddBulkViewModel(existingTables);
        }

        public AddOrUpdateExcelWindow(List<DatabaseLayer.SelectedExcel> existingTables, DatabaseLayer.SelectedExcel selectedExcel)
        {
            InitializeComponent();
            DataContext = new UpdateViewModel(existingTables, selectedExcel);
        }
        
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            // Marking the event handled stops WPF from running its own navigation for the same
            // link.
            e.Handled = true;
        }
    }
}
