/*
 * Matches documents by title alone, so two documents with the same title count as one. A null is
 * never equal, and hashing a null throws.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support
{
    internal class DocumentComparer : IEqualityComparer<Document>
    {
        public DocumentComparer() { }

        public bool Equals(Document first, Document second)
        {
            if (first is null || second is null)
                return false;
            return first.Title == second.Title;
        }

        public int GetHashCode(Document obj)
        {
            return obj.Title.GetHashCode();
        }
    }
}
