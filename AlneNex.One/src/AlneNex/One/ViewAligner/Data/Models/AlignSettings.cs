/*
 * What one alignment run does: the reference viewport, the targets, the mode their positions are
 * matched in, and whether the reference's scope box and viewport title go to the targets too.
 */
using System.Collections.Generic;
using AlneNex.Revit.SheetsAndViews.Models;

namespace AlneNex.One.ViewAligner.Data.Models
{
    public class AlignSettings
    {
        public ViewInfo ReferenceView { get; set; }

        public List<ViewInfo> TargetViews { get; set; } = new List<ViewInfo>();

        public AlignmentMode AlignmentMode { get; set; } = AlignmentMode.Viewport;

        public bool ApplyScopeBox { get; set; }

        public bool AlignTitles { get; set; }
    }
}
