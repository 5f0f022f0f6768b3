/*
 * Excel exchange for sheets. Export takes a list of any ISheetModel type and a file name. The
 * three imports return a bool and take a populateParams callback; one sheet import is given a file
 * path, and the other is not.
 */
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models;
using System;
using System.Collections.Generic;
using System.Windows;

namespace AlneNex.One.SheetGen.Services;
public interface IExcelExportImportHandler
{
    void ExportToExcel<TSheet>(IList<TSheet> sheets, string fileName) where TSheet : ISheetModel;
    bool ImportSheetsFromExcel(string filePath, Action populateParams);
    bool ImportSheetsFromExcel(Action populateParams);
    bool ImportPlaceholdersFromExcel(Action populateParams);
}
