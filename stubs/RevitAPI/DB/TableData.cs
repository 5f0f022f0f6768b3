// Revit API stand-in (host program): the sections of a table view.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class TableData : APIObject
    {
        private readonly Dictionary<SectionType, TableSectionData> sections = new Dictionary<SectionType, TableSectionData>();
        public int NumberOfSections => 2;
        public TableSectionData GetSectionData(SectionType sectionType) =>
            sections.TryGetValue(sectionType, out var s) ? s : sections[sectionType] = new TableSectionData();
        public TableSectionData GetSectionData(int section) => GetSectionData((SectionType)section);
        public bool IsValidZoomLevel(int zoomLevel) => true;
    }
}
