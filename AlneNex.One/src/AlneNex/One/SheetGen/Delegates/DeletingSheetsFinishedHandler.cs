/*
 * Completion callback for sheet deletion with a success flag and failure reports.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Delegates;

public delegate void DeletingSheetsFinishedHandler(bool isSuccess, ICollection<FailedSheetReport> reports);
