/*
 * A parameter as a saved profile keeps it. The schedules tab saves every offered parameter with
 * its value and whether it was chosen, hidden or read-only; the model-categories tab saves the
 * chosen ones with their category, kind key, name and id.
 */
namespace AlneNex.One.SheetLink.Models
{
    public record ParamExportInfo(string ParameterName, string ParameterValue, bool ShouldAssigned, bool IsHidden, bool IsReadOnly)
    {
        public ParamExportInfo() : this(null, null, false, false, false)
        {
        }

        public long CollId { get; set; }

        public string PKind { get; set; }

        public string PName { get; set; }

        public long PId { get; set; }

        public int Level { get; set; }
    }
}
