/*
 * Node contract for the browser tree; Children is a mutable List and Value holds an untyped
 * object.
 */
using System.Collections.Generic;

namespace AlneNex.Revit.DataCollectors.Models;

public interface IBrowserNode
{
    string Name { get; }
    object Value { get; }

    bool IsLeaf { get; }

    List<IBrowserNode> Children { get; }

    IEnumerable<IBrowserNode> GetLeaves();
}
