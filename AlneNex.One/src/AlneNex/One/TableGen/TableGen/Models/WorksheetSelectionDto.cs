/*
 * Plain property bag holding window size, import type, view type, view scale and a black-and-white
 * flag. It has no logic, and unset values keep their C# defaults.
 */
namespace AlneNex.One.TableGen.TableGen.Models
{
    public class WorksheetSelectionDto
    {
        #region Properties
        public double WindowHeight { get; set; }

        public double WindowWidth { get; set; }

        public int ImportTypeId { get; set; }

        public int ViewTypeId { get; set; }

        public int ViewScale { get; set; }

        public bool BlackAndWhite { get; set; }
        #endregion Properties
    }
}
