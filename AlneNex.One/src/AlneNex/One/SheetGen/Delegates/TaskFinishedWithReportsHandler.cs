/*
 * Completion callback that hands back an observable collection of reports.
 */
using AlneNex.One.Commons.Models;
using System.Collections.ObjectModel;

namespace AlneNex.One.SheetGen.Delegates;

public delegate void TaskFinishedWithReportsHandler(ObservableCollection<Report> reports);
