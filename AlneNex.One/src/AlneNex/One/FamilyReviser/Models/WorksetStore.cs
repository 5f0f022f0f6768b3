/*
 * The document's worksets as the workset tab lists them, kept in WorksetInfo.Worksets: looked up
 * by name, filtered to the editable ones for the per-row choice, and named for display.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.FamilyReviser.Models
{
    public static class WorksetStore
    {
        public static void Initialize(List<WorksetInfo> worksets) => WorksetInfo.Worksets = worksets;

        public static WorksetInfo Find(string name) => WorksetInfo.Worksets?.FirstOrDefault(w => w.Name == name);

        public static List<WorksetInfo> GetEditableWorksets() => WorksetInfo.Worksets?.Where(w => w.IsEditable).ToList() ?? new List<WorksetInfo>();

        /// <summary>
        /// The name with surrounding blanks removed, so the mixed-workset placeholder " " shows
        /// as empty; a missing workset shows as empty too.
        /// </summary>
        public static string GetWorksetNameForDisplay(WorksetInfo workset) => workset?.Name?.Trim() ?? "";
    }
}
