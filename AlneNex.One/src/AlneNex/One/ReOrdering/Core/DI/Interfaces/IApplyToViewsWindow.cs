/*
 * Window-service contract on IUIService<object> that holds only a set of instances and a reset
 * flag.
 */
using AlneNex.One.ReOrdering.Core.Models;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
public interface IApplyToViewsWindow : IUIService<object>
{
    public bool IsReset { get; set; }
    IEnumerable<Instance> Instances { get; set; }

}
