/*
 * Reads schedule field formatting: whether the field's spec is measurable, the format options in
 * effect, and whether those options use the feet-and-fractional-inches symbol. The effective
 * options are the field's own or, when the field defers to defaults, the document's options for
 * the field's spec.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    ///<summary>
    /// Provides extension methods for ScheduleField class.
    /// </summary>
    public static class ScheduleFieldExtensions
    {
        /// <summary>
        /// Determines whether the specified ScheduleField is a measurable specification.
        /// </summary>
        /// <param name="sf">The ScheduleField to evaluate.</param>
        /// <returns>True if the ScheduleField is a measurable specification, false otherwise.</returns>
        public static bool IsMeasurableSpec(this ScheduleField sf) => UnitUtils.IsMeasurableSpec(sf.GetSpecTypeId());

        /// <summary>
        /// Retrieves the format options for a schedule field in the specified document.
        /// </summary>
        /// <param name="sf">The schedule field to retrieve the format options for.</param>
        /// <param name="document">The document containing the schedule field.</param>
        /// <returns>The format options for the schedule field.</returns>
        public static FormatOptions GetFormatOptions(this ScheduleField sf, Document document)
        {
            // Get current file's format options for unit type
            var formatOptions = sf.GetFormatOptions();
            // UseDefault means the field's own options are not the ones applied, so the document's
            // unit settings are read instead.
            if (formatOptions.UseDefault)
            {
                // Looked up by the field's spec type id, so a length field gets the document's
                // length format.
                formatOptions = document.GetUnits().GetFormatOptions(sf.GetSpecTypeId());
            }

            // The caller cannot tell which of the two sources supplied the options.
            return formatOptions;
        }

        /// <summary>
        /// Checks if the format options are set to feet and fractional.
        /// </summary>
        /// <param name="formatOptions">The format options.</param>
        /// <param name="doc">The document containing the format options.</param>
        /// <returns>True if the format options are set to feet and fractional; otherwise, false.</returns>
        public static bool IsFeetAndFractional(this FormatOptions formatOptions, Document doc) => formatOptions.GetSymbolTypeId() == SymbolTypeId.FTsqIn;
    }
}
