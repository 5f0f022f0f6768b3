// Revit API stand-in (host program): the element of a shared parameter in a document.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class SharedParameterElement : ParameterElement
    {
        public Guid GuidValue { get; set; }
        public static SharedParameterElement Lookup(Document document, Guid guid) =>
            document.AllElements.OfType<SharedParameterElement>().FirstOrDefault(s => s.GuidValue == guid);
        public static SharedParameterElement Create(Document document, ExternalDefinition definition) =>
            document.Add(new SharedParameterElement { Name = definition.Name, GuidValue = definition.GUID, Definition = new InternalDefinition(definition.Name, definition.GetDataType()) });
    }
}
