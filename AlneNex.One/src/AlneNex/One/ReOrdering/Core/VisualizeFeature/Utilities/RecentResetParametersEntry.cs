/*
 * Serializable record that groups the ResetParameter items of one category; Parameters starts as
 * an empty list, not null.
 */
using System.Collections.Generic;
using AlneNex.One.ReOrdering.Core.Models;

namespace AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;

[System.Serializable]
public class RecentResetParametersEntry
{
    public List<ResetParameter> Parameters { get; set; } = [];
    public RecentResetParametersEntry() { }
    public string Category { get; set; }
}
