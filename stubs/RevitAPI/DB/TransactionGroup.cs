// Revit API stand-in (host program): several transactions kept (Assimilate/Commit) or undone (RollBack) together.
using System;

namespace Autodesk.Revit.DB
{
    public class TransactionGroup : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;

        public TransactionGroup(Document document) : this(document, "Transaction Group") { }
        public TransactionGroup(Document document, string name) { this.document = document; Name = name; }

        public string Name { get; set; }
        public bool IsValidObject => true;
        public bool IsFailureHandlingForcedModal { get; set; }

        public TransactionStatus Start() => Start(Name);
        public TransactionStatus Start(string name)
        {
            if (status == TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The group has already been started.");
            if (document.OpenTransaction != null) throw new Exceptions.InvalidOperationException("A transaction is open in the document.");
            Name = name;
            document.PushUndoLog();
            document.OpenGroups++;
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => End(TransactionStatus.Committed);
        public TransactionStatus Assimilate() => End(TransactionStatus.Committed);
        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus result)
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The group has not been started.");
            if (document.OpenTransaction != null) throw new Exceptions.InvalidOperationException("A transaction of the group is still open.");
            document.OpenGroups--;
            if (result == TransactionStatus.Committed) document.CommitUndoLog(); else document.RollBackUndoLog();
            return status = result;
        }

        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status == TransactionStatus.Started;
        public bool HasEnded() => status == TransactionStatus.Committed || status == TransactionStatus.RolledBack;
        public string GetName() => Name;
        public void SetName(string name) { Name = name; }
        public void Dispose() { if (status == TransactionStatus.Started && document.OpenTransaction == null) RollBack(); }
    }
}
