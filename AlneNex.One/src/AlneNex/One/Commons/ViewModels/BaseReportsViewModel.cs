/*
 * Base of the report view models that ReportsWindow shows: the report rows, the columns read from
 * the row type's [Report] attributes, the window's size and title, and the export that each tool
 * writes (SaveIssue, the window's save button, runs it). Disposing lets a subclass drop its
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.ViewModels
{
    public abstract class BaseReportsViewModel : ViewModelBase, IDisposable
    {
        private ObservableCollection<Report> _reports;
        private List<ReportColumn> _columns;
        private double _width = 800;
        private double _windowHeight = 450;
        private string _title;

        protected BaseReportsViewModel(List<Report> reports, Type type)
        {
            _reports = new ObservableCollection<Report>(reports ?? new List<Report>());
            ItemType = type;
            _columns = type == null ? new List<ReportColumn>() : GetColumns(type);
        }

        public Type ItemType { get; protected set; }

        public ObservableCollection<Report> Reports
        {
            get => _reports;
            set => SetProperty(ref _reports, value);
        }

        public List<ReportColumn> Columns
        {
            get => _columns;
            set => SetProperty(ref _columns, value);
        }

        /// <summary>
        /// The names of the columns that go into an export, in column order.
        /// </summary>
        public List<string> Header => Columns.Where(c => !c.SkipOnExport).Select(c => c.Name).ToList();

        public double Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        public double WindowHeight
        {
            get => _windowHeight;
            set => SetProperty(ref _windowHeight, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// Whether the reports come from applying a profile (the profile report window then drops
        /// its first column). Nothing sets it yet.
        /// </summary>
        public bool IsProfiling { get; set; }

        protected List<ReportColumn> GetColumns(Type type) => ReportColumn.GetColumns(type);

        public abstract void ExportToExcel();

        public void SaveIssue()
        {
            ExportToExcel();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
