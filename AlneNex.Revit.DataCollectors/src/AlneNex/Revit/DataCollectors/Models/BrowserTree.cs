/*
 * Holds the top-level browser nodes, copied into a list at construction, and flattens every leaf
 * beneath them depth-first.
 */
using System.Collections.Generic;
using System.Linq;
namespace AlneNex.Revit.DataCollectors.Models;

public class BrowserTree
{
  private readonly IReadOnlyList<IBrowserNode> _nodes;

  internal BrowserTree(IEnumerable<IBrowserNode> nodes)
  {
    _nodes = nodes.ToList();
  }

  public IReadOnlyList<IBrowserNode> Nodes => _nodes;

  public IList<IBrowserNode> GetLeaves()
  {
    return Nodes.SelectMany(x => x.GetLeaves()).ToList();
  }
}
