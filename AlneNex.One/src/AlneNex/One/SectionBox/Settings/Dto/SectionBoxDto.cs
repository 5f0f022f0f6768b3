/*
 * Plain settings record holding the target view name, crop buffer in internal units, duplicate
 * name and isolate flag.
 */
namespace AlneNex.One.SectionBox.Settings.Dto
{
    public class SectionBoxDto
    {
        public string ViewName { get; set; }
        public double BufferInternalUnits { get; set; }
        public bool IsDuplicate { get; set; }
        public string DuplicateName { get; set; }
        public bool IsolateChecked { get; set; }
    }
}
