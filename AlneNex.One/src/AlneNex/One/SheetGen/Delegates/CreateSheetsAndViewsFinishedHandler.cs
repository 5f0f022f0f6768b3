/*
 * Completion callback for creating sheets and views: success, a delete flag and failed-sheet
 * reports.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Delegates;

public delegate void CreateSheetsAndViewsFinishedHandler(bool isSuccess, bool isDelete, ICollection<FailedSheetReport> reports);
