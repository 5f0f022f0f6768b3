/*
 * Describes a spreadsheet sheet by name together with the named ranges inside it, and builds a
 * placeholder whose name and single range both read "N/A".
 */
namespace AlneNex.One.TGDatabaseLayer
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a sheet and its named range.
    /// </summary>
    [Serializable]
    public class SheetAndNamedRange
    {
        /// <summary>
        /// Gets or sets the name of the sheet and named range.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets list of ranges which are inside the sheet.
        /// </summary>
        public List<NamedRangeInfo> Ranges { get; set; }

        /// <summary>
        /// Createing default object.
        /// </summary>
        /// <returns>Returns the default object.</returns>
        public static SheetAndNamedRange GetDefault()
        {
            // Each call builds a new object with exactly one range rather than an empty list, so
            // changing one default never alters another and Ranges[0] always exists on it.
            var objSheetAndNamedRange = new SheetAndNamedRange
            {
                Name = "N/A",
                Ranges = [new NamedRangeInfo { Name = "N/A" }]
            };
            return objSheetAndNamedRange;
        }
    }
}
