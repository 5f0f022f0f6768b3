// Revit API stand-in (host program): a change of the document: Start, then Commit (kept) or RollBack (undone).
using System;

namespace Autodesk.Revit.DB
{
    public class Transaction : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        private FailureHandlingOptions failureHandlingOptions = new FailureHandlingOptions();

        public Transaction(Document document) : this(document, "Transaction") { }
        public Transaction(Document document, string name) { this.document = document; Name = name; }

        public string Name { get; set; }
        public bool IsValidObject => true;

        public TransactionStatus Start() => Start(Name);
        public TransactionStatus Start(string transactionName)
        {
            if (status == TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has already been started.");
            if (document.OpenTransaction != null) throw new Exceptions.InvalidOperationException("Another transaction is open in the document.");
            if (document.IsReadOnly) throw new Exceptions.InvalidOperationException("The document is read-only.");
            Name = transactionName;
            document.OpenTransaction = this;
            document.PushUndoLog();
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => Commit(failureHandlingOptions);
        public TransactionStatus Commit(FailureHandlingOptions options)
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            document.OpenTransaction = null;
            document.CommitUndoLog();
            return status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack() => RollBack(failureHandlingOptions);
        public TransactionStatus RollBack(FailureHandlingOptions options)
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            document.OpenTransaction = null;
            document.RollBackUndoLog();
            return status = TransactionStatus.RolledBack;
        }

        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status == TransactionStatus.Started;
        public bool HasEnded() => status == TransactionStatus.Committed || status == TransactionStatus.RolledBack;
        public string GetName() => Name;
        public void SetName(string name) { Name = name; }
        public FailureHandlingOptions GetFailureHandlingOptions() => failureHandlingOptions;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { failureHandlingOptions = options; }

        /// <summary>As in Revit: a transaction still open when disposed is rolled back.</summary>
        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }
}
