// Revit API stand-in (host program): a revision of the project.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Revision : Element
    {
        public string Description { get; set; } = string.Empty;
        public string RevisionDate { get; set; } = string.Empty;
        public string IssuedBy { get; set; } = string.Empty;
        public string IssuedTo { get; set; } = string.Empty;
        public bool Issued { get; set; }
        public int SequenceNumber { get; set; }
        public string RevisionNumber => SequenceNumber.ToString();
        public RevisionVisibility Visibility { get; set; } = RevisionVisibility.CloudAndTagVisible;

        public static Revision Create(Document document)
        {
            var n = document.AllElements.OfType<Revision>().Count() + 1;
            return document.Add(new Revision { SequenceNumber = n, Name = "Revision " + n });
        }
        public static IList<ElementId> GetAllRevisionIds(Document document) =>
            document.AllElements.OfType<Revision>().OrderBy(r => r.SequenceNumber).Select(r => r.Id).ToList();
    }

    public enum RevisionVisibility { Hidden = 0, TagVisible = 1, CloudAndTagVisible = 2 }
}
