// Revit API stand-in (host program): the sections of a table.
namespace Autodesk.Revit.DB
{
    public enum SectionType { None = -1, Header = 0, Body = 1, Summary = 2, Footer = 3 }
}
