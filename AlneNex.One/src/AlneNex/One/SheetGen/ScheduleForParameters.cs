/*
 * Plain data for a schedule offered to parameter queries: its name, check state and element id.
 */
namespace AlneNex.One.SheetGen
{
    public class ScheduleForParameters
    {
        public string Name { get; set; }

        public bool CheckStatus { get; set; }

        public long ScheduleId { get; set; }

        /// <summary>
        /// A schedule of placeholder sheets rather than of sheets.
        /// </summary>
        public bool IsPlaceholder { get; set; }
    }
}
