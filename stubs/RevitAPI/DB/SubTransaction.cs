// Revit API stand-in (host program): a part of an open transaction that can be undone alone.
using System;

namespace Autodesk.Revit.DB
{
    public class SubTransaction : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        public SubTransaction(Document document) { this.document = document; }

        public TransactionStatus Start()
        {
            if (document.OpenTransaction == null) throw new Exceptions.InvalidOperationException("No transaction is open in the document.");
            document.PushUndoLog();
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The sub-transaction has not been started.");
            document.CommitUndoLog();
            return status = TransactionStatus.Committed;
        }
        public TransactionStatus RollBack()
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The sub-transaction has not been started.");
            document.RollBackUndoLog();
            return status = TransactionStatus.RolledBack;
        }
        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status == TransactionStatus.Started;
        public bool HasEnded() => status == TransactionStatus.Committed || status == TransactionStatus.RolledBack;
        public bool IsValidObject => true;
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }
}
