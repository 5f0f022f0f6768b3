/*
 * Creates the workset named in the new-workset window, when Revit runs the external event, and
 * makes it the active workset when asked. Evnet reports whether it was created, with the message
 * to show.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.FamilyReviser.Handlers
{
    public class WorksetCreateHandler : IExternalEventHandler
    {
        public static WorksetCreateHandler Instance { get; } = new WorksetCreateHandler();

        public static ExternalEvent ExternalEvent { get; private set; }

        public static void Register() => ExternalEvent ??= ExternalEvent.Create(Instance);

        public event Action<bool, string> Evnet;

        public string NameText { get; set; }
        public bool IsOpenChecked { get; set; }

        public void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            string name = NameText?.Trim();
            if (string.IsNullOrEmpty(name) || !doc.IsWorkshared || !Workset.IsWorksetNameUnique(doc, name))
            {
                Evnet?.Invoke(false, LangDictFR.WorksetNameInvalidMsg);
                return;
            }
            using (var transaction = new Transaction(doc, nameof(WorksetCreateHandler)))
            {
                transaction.Start();
                Workset workset = Workset.Create(doc, name);
                if (IsOpenChecked) doc.GetWorksetTable().SetActiveWorksetId(workset.Id);
                transaction.Commit();
            }
            Evnet?.Invoke(true, string.Format(LangDictFR.WorksetCreated, name));
        }

        public string GetName() => nameof(WorksetCreateHandler);
    }
}
