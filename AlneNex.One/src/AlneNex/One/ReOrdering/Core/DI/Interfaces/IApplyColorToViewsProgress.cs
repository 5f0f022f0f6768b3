/*
 * Window-service contract on IUIService<object> that holds instances, target views and two flags
 * next to a parameterless Apply.
 */
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.Models;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
public interface IApplyColorToViewsProgress : IUIService<object>
{
    IEnumerable<Instance> Instances { get; set; }
    bool IsReset { get; set; }
    bool VisualizeEdges { get; set; }

    public List<ViewElement> Views { get; set; }

    void Apply();
}
