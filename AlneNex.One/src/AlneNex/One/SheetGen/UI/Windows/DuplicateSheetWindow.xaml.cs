/*
 * Duplicates one sheet row or several: the user sets the number of copies and whether the placed
 * views, legends and schedules come along. OK sends one set of creation options per sheet, as the
 * create-from-template tab does, so the sheet manager adds the copies as rows to duplicate; then
 * TaskFinished is raised and the window closes. Text that is no number, or below 1, makes one copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models;
using Support;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class DuplicateSheetWindow : AlneNexWindow, IDuplicateSheet, IDuplicateSheetBulk
    {
        private readonly CreateSheetOptions<SheetInfo> _options = new();

        public DuplicateSheetWindow()
        {
            InitializeComponent();
            DataContext = _options;
            Title = Labels.DuplicateSheets;
            CopiesLabel.Text = Labels.NumberOfCopies;
            PopulateViewsBox.Content = Labels.PopulateViews;
            KeepLegendsBox.Content = Labels.KeepLegends;
            KeepSchedulesBox.Content = Labels.KeepSchedules;
            OkButton.Content = Labels.Ok;
            CancelButton.Content = Labels.Cancel;
            Loaded += (_, _) => SheetsText.Text = string.Join(", ", TargetSheets.Select(s => $"{s.SheetNumber} - {s.Name}"));
        }

        public event TaskFinishedHandler TaskFinished;

        public SheetInfo SelectedSheet
        {
            get => TargetSheets.FirstOrDefault();
            set => TargetSheets = value == null ? new List<SheetInfo>() : new List<SheetInfo> { value };
        }

        public List<SheetInfo> TargetSheets { get; set; } = new();

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!int.TryParse(CopiesBox.Text, out int copies) || copies < 1)
                copies = 1;
            foreach (SheetInfo sheet in TargetSheets)
            {
                EventAggregator.Instance.Publish(new CreateSheetOptions<SheetInfo>(sheet, copies)
                {
                    PopulateViews = _options.PopulateViews,
                    KeepLegends = _options.KeepLegends,
                    KeepSchedules = _options.KeepSchedules
                });
            }

            TaskFinished?.Invoke();
            Close();
        }
    }
}
