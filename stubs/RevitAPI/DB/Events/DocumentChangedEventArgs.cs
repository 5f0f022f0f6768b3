// Revit API stand-in (host program): elements of a document were added, deleted or changed.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentChangedEventArgs : RevitAPIPostEventArgs
    {
        private readonly ICollection<ElementId> added, deleted, modified;
        public DocumentChangedEventArgs(Document document, ICollection<ElementId> added, ICollection<ElementId> deleted, ICollection<ElementId> modified, IList<string> transactionNames = null)
        {
            this.document = document; this.added = added ?? new List<ElementId>(); this.deleted = deleted ?? new List<ElementId>(); this.modified = modified ?? new List<ElementId>();
            names = transactionNames ?? new List<string>();
        }
        private readonly Document document;
        private readonly IList<string> names;
        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => added.ToList();
        public ICollection<ElementId> GetAddedElementIds(ElementFilter filter) => added.Where(id => filter.PassesElement(document, id)).ToList();
        public ICollection<ElementId> GetDeletedElementIds() => deleted.ToList();
        public ICollection<ElementId> GetModifiedElementIds() => modified.ToList();
        public ICollection<ElementId> GetModifiedElementIds(ElementFilter filter) => modified.Where(id => filter.PassesElement(document, id)).ToList();
        public IList<string> GetTransactionNames() => names;
        public UndoOperation Operation => UndoOperation.TransactionCommitted;
    }

    public enum UndoOperation { TransactionCommitted = 0, TransactionUndone = 1, TransactionRedone = 2, TransactionGroupRolledBack = 3, TransactionRolledBack = 4 }
}
