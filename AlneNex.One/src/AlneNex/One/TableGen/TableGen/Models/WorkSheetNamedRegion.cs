/*
 * Pairs a worksheet name with its named ranges. NamedRanges stays null until it is assigned.
 */
using AlneNex.One.TGDatabaseLayer;
using System.Collections.Generic;

namespace AlneNex.One.TableGen.TableGen.Models
{
    public class WorkSheetNamedRegion
    {
        #region Properties
        public string WorkSheet { get; set; }

        public List<NamedRangeInfo> NamedRanges { get; set; }
        #endregion Properties
    }
}
