/*
 * Writes the edit tab's renamed families and types into the document in one transaction, when
 * Revit runs the external event. UpdatedItems pairs each original row with its working row; only
 * working rows whose family or type name is marked Modified are written. A cancel or an error
 * rolls the whole transaction back. ProcessProgressChange reports each row, and ProcessCompleted
 * ends every run with whether the names were written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.FamilyReviser.Models;

namespace AlneNex.One.FamilyReviser.Handlers
{
    public class EditEventHandler : IExternalEventHandler
    {
        public static EditEventHandler Instance { get; } = new EditEventHandler();

        public static ExternalEvent ExternalEvent { get; private set; }

        public static void Register() => ExternalEvent ??= ExternalEvent.Create(Instance);

        public event Action<int, UpdateStates, string> ProcessProgressChange;
        public event Action<bool> ProcessCompleted;

        public bool IsCancelled { get; set; }
        public Dictionary<FamilyTypeInfo, FamilyTypeInfo> UpdatedItems { get; set; }

        public void Execute(UIApplication app)
        {
            bool succeeded = false;
            Document doc = app.ActiveUIDocument.Document;
            var rows = (UpdatedItems ?? new Dictionary<FamilyTypeInfo, FamilyTypeInfo>()).Values.Where(r => r.IsPropertyChanged).ToList();
            using (var transaction = new Transaction(doc, nameof(EditEventHandler)))
            {
                try
                {
                    transaction.Start();
                    for (int i = 0; i < rows.Count && !IsCancelled; i++)
                    {
                        var row = rows[i];
                        ProcessProgressChange?.Invoke(i * 100 / rows.Count, UpdateStates.Modified, row.FamilyInfo.Name);
                        if (row.FamilyChangeInfo.IsPropertyChanged && doc.GetElement(new ElementId(row.FamilyInfo.ElementId)) is Family family)
                            family.Name = row.FamilyInfo.Name;
                        if (row.TypeChangeInfo.IsPropertyChanged && doc.GetElement(new ElementId(row.ElementID)) is Element type)
                            type.Name = row.TypeName;
                        ProcessProgressChange?.Invoke((i + 1) * 100 / rows.Count, UpdateStates.Updated, row.FamilyInfo.Name);
                    }
                    if (IsCancelled)
                    {
                        transaction.RollBack();
                    }
                    else
                    {
                        transaction.Commit();
                        succeeded = true;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    if (transaction.HasStarted()) transaction.RollBack();
                }
            }
            ProcessCompleted?.Invoke(succeeded);
        }

        public string GetName() => nameof(EditEventHandler);
    }
}
