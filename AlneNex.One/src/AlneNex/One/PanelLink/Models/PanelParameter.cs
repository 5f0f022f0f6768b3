/*
 * Extends the shared parameter model with the Revit parameter it wraps and a numeric code that
 * classes it as a header, an ordinary value or an image.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.PanelLink.Models
{
    public class PanelParameter : BaseParameter
    {
        public PanelParameter()
        {
        }

        public int ImageIndicator { get; set; }

        public Parameter Param { get; set; }

        /// <summary>
        /// 1. Headers
        /// 2. Param
        /// 3. Image
        /// </summary>
        public void SetImageIndicator()
        {
            // The header check runs first, so a parameter passing both checks gets 1, and one
            // failing both falls through to 2.
            if (this.IsHeader())
            {
                this.ImageIndicator = 1;
            }
            else if (this.IsImageParam())
            {
                this.ImageIndicator = 3;
            }
            else
            {
                this.ImageIndicator = 2;
            }
        }
    }
}
