/*
 * Completion callback for view management; isDelete comes before isSuccess, the reverse of the
 * sheet handler.
 */
using AlneNex.One.Commons.Models;
using System.Collections.ObjectModel;

namespace AlneNex.One.SheetGen.Delegates;

public delegate void ManageViewsFinishedHandler(bool isDelete, bool isSuccess, ObservableCollection<Report> reports);
