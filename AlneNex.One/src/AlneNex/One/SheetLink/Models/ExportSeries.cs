/*
 * What an export writes: one series per chosen schedule or category, holding its elements and
 * the text of each chosen parameter for each of them (an element without the parameter gets an
 * empty cell). ExcelSettings carries the series to the workbook writer with the layout: with the
 * mapping, a hidden first row keeps each column's parameter and a hidden first column each row's
 * element, so that an edited workbook can be read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Utilities;

namespace AlneNex.One.SheetLink.Models
{
    public class ExportSeries
    {
        public CategoryCollection Category { get; set; }

        public string SheetName { get; set; }

        public List<RevitParameter> Parameters { get; set; } = new List<RevitParameter>();

        public List<Element> Elements { get; set; } = new List<Element>();

        public List<List<string>> Values { get; set; } = new List<List<string>>();

        /// <summary>
        /// The series of the entries, for the parameters each of them offers among those given,
        /// read from the model; progress (if any) is told after each entry.
        /// </summary>
        public static List<ExportSeries> Build(IEnumerable<CategoryCollection> categories, IEnumerable<RevitParameter> parameters, Action<int> progress = null)
        {
            var chosen = parameters.ToList();
            var result = new List<ExportSeries>();
            foreach (var category in categories)
            {
                var series = new ExportSeries
                {
                    Category = category,
                    SheetName = category.CategoryName,
                    Parameters = chosen.Where(p => p.Category.Count == 0 || p.Category.Any(c => c.Id == category.Id)).ToList(),
                    Elements = category.GetElements(),
                };
                series.Values = series.Elements.Select(e => series.Parameters.Select(p => ReadValue(p, e)).ToList()).ToList();
                result.Add(series);
                progress?.Invoke(result.Count);
            }

            return result;
        }

        public static string ReadValue(RevitParameter parameter, Element element) => parameter.Find(element).GetStringValue() ?? string.Empty;
    }

    public class ExcelSettings
    {
        public List<ExportSeries> Series { get; set; } = new List<ExportSeries>();

        public bool IsPreview { get; set; }

        public bool WithMapping { get; set; }
    }

    public static class ExcelSettingsFactory
    {
        public static ExcelSettings Create(List<ExportSeries> series, bool isPreview, bool withMapping) =>
            new ExcelSettings { Series = series ?? new List<ExportSeries>(), IsPreview = isPreview, WithMapping = withMapping };
    }

    /// <summary>
    /// The choices of an export: where the workbook goes, whether it opens afterwards, its layout,
    /// and the data the view model prepared for it.
    /// </summary>
    public interface IExportOption
    {
        ExcelSettings ExcelSettings { get; set; }

        List<ExportSeries> ExportableSeries { get; set; }

        bool ShouldWriteAsDatabaseSheet();

        string FileLocation();

        bool OpenFileOption();
    }

    public class ExportOption : IExportOption
    {
        public ExportOption(string filePath, bool openFile = false, bool asDatabaseSheet = false)
        {
            FilePath = filePath;
            OpenFile = openFile;
            AsDatabaseSheet = asDatabaseSheet;
        }

        public string FilePath { get; set; }

        public bool OpenFile { get; set; }

        public bool AsDatabaseSheet { get; set; }

        public ExcelSettings ExcelSettings { get; set; }

        public List<ExportSeries> ExportableSeries { get; set; }

        public bool ShouldWriteAsDatabaseSheet() => AsDatabaseSheet;

        public string FileLocation() => FilePath;

        public bool OpenFileOption() => OpenFile;
    }
}
