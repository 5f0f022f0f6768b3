/*
 * The tool's work in Revit's API context, in one transaction: applying the staged list (new and
 * duplicated links made, modified ones updated, trashed ones deleted), updating the chosen links'
 * views (fully or data only), or auto sync, which updates every made link's view from its
 * workbook, data only. The links and the style mapping are then stored in the project. The
 * reports (links that failed, styles made) are kept for the caller, which Completed calls back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.StyleMapping;
using AlneNex.One.TGDatabaseLayer.TableGenManagers;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.TableGen.Core
{
    public enum TableGenActions
    {
        Apply,
        Update,
        UpdateDataOnly,
        AutoSync
    }

    public class TableGenEvent : ExternalEventInfo
    {
        private readonly List<SelectedExcel> _tables;
        private readonly List<SelectedExcel> _targets;
        private readonly StyleMappingDto _mapping;
        private readonly TableGenActions _action;

        public TableGenEvent(List<SelectedExcel> tables, StyleMappingDto mapping, TableGenActions action, IEnumerable<SelectedExcel> targets = null)
        {
            _tables = tables;
            _mapping = mapping;
            _action = action;
            _targets = targets?.ToList() ?? new List<SelectedExcel>();
            TransactionName = "TableGen";
        }

        /// <summary>
        /// Auto sync over the links stored in the document.
        /// </summary>
        public static TableGenEvent ForAutoSync(Document document) =>
            new TableGenEvent(DatabaseManager.LoadTables(document), LoadStyleMapping(document), TableGenActions.AutoSync);

        public static StyleMappingDto LoadStyleMapping(Document document)
        {
            var mapping = new StyleMappingProfileTemplate { ProfileJson = DatabaseManager.LoadStyleMapping(document) }.ToStyleMappingProfile();
            if (mapping.LineStyles.Count == 0) mapping.LineStyles.AddRange(StyleMappingDto.CreateDefault().LineStyles);
            return mapping;
        }

        public List<SelectedExcel> Tables => _tables;

        public List<Report> Reports { get; private set; } = new List<Report>();

        public List<Report> StyleReports { get; private set; } = new List<Report>();

        public Action<TableGenEvent> Completed { get; set; }

        public override void Execute(UIApplication app)
        {
            var document = app.ActiveUIDocument.Document;
            DatabaseManager.ProjectFolder = TableGenInit.ProjectFolder(document.PathName);
            var manager = new TableViewManager(document, _mapping);
            using (var transaction = new Transaction(document, TransactionName))
            {
                transaction.Start();
                switch (_action)
                {
                    case TableGenActions.Apply:
                        manager.Apply(_tables);
                        break;
                    case TableGenActions.Update:
                    case TableGenActions.UpdateDataOnly:
                        foreach (var table in _targets)
                            manager.Update(table, _action == TableGenActions.UpdateDataOnly);
                        break;
                    case TableGenActions.AutoSync:
                        foreach (var table in _tables.Where(t => t.ViewId >= 0 && t.UpdateState != UpdateStates.ToTrash))
                            manager.Update(table, true);
                        break;
                }

                DatabaseManager.Save(document, _tables.Where(t => t.ViewId >= 0), new StyleMappingProfileTemplate(_mapping).ProfileJson);
                transaction.Commit();
            }

            Reports = manager.Reports;
            StyleReports = manager.StyleReports;
            IsSuccess = Reports.Count == 0;
            Completed?.Invoke(this);
        }
    }
}
