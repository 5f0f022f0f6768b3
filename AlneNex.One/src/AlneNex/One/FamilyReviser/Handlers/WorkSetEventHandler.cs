/*
 * Moves the placed instances of the workset tab's changed types to each type's chosen workset, in
 * one transaction, when Revit runs the external event. A cancel rolls the transaction back. A
 * written type takes its new workset as its original one. ProgressChanged reports each type, and
 * Completed ends every run.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.FamilyReviser.Models;

namespace AlneNex.One.FamilyReviser.Handlers
{
    public class WorkSetEventHandler : IExternalEventHandler
    {
        public delegate void ProgressHandler(int percent, string message);
        public delegate void CompletedHandler();

        public static WorkSetEventHandler Instance { get; } = new WorkSetEventHandler();

        public static ExternalEvent ExternalEvent { get; private set; }

        public static void Register() => ExternalEvent ??= ExternalEvent.Create(Instance);

        public event ProgressHandler ProgressChanged;
        public event CompletedHandler Completed;

        public bool IsCancelled { get; set; }
        public List<FamilyTypeInfo> FamilyTypes { get; set; } = new List<FamilyTypeInfo>();

        public void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            var types = FamilyTypes ?? new List<FamilyTypeInfo>();
            try
            {
                using (var transaction = new Transaction(doc, nameof(WorkSetEventHandler)))
                {
                    transaction.Start();
                    for (int i = 0; i < types.Count && !IsCancelled; i++)
                    {
                        var type = types[i];
                        ProgressChanged?.Invoke(i * 100 / types.Count, type.TypeName);
                        if (type.Workset == null || type.Workset.Id < 0) continue;
                        foreach (long id in type.ElementsIds)
                        {
                            Parameter worksetParameter = doc.GetElement(new ElementId(id))?.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
                            if (worksetParameter != null && !worksetParameter.IsReadOnly)
                                worksetParameter.Set((int)type.Workset.Id);
                        }
                    }
                    if (IsCancelled)
                    {
                        transaction.RollBack();
                        return;
                    }
                    transaction.Commit();
                    types.ForEach(t => t.OriginalWorkset = t.Workset);
                    ProgressChanged?.Invoke(100, "");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
            finally
            {
                Completed?.Invoke();
            }
        }

        public string GetName() => nameof(WorkSetEventHandler);
    }
}
