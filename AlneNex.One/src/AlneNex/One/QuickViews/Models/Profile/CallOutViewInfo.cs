/*
 * Serializable flat record of callout view options, with the view template id kept as a long and
 * the detail level and shape kept as ints.
 */
using System;

namespace AlneNex.One.QuickViews.Models.Profile;

[Serializable]
public class CallOutViewInfo
{
    public string CallOutType { get; set; }
    public string Phase { get; set; }
    public double OffsetFromBoundary { get; set; }
    public int Scale { get; set; }
    public long ViewTemplateId { get; set; }
    public int ViewDetailLevel { get; set; }
    public int CallOutShape { get; set; }
    public bool IsCallOutDependent { get; set; }
}
