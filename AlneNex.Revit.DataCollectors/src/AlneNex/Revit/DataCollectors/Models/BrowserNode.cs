/*
 * These classes model a project browser tree. Generic nodes hold a typed value and a child list.
 * Folder nodes wrap folder info and are never leaves, and view nodes wrap a view and are always
 * leaves. Names are set by the subclass constructors through the protected setter, and a null
 * folder value gets an empty name.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlneNex.Revit.DataCollectors.Models;

public class BrowserNode<T> : IBrowserNode
{
  private string _name;

  internal BrowserNode()
  {
  }
  
  internal BrowserNode(T value, bool isLeaf)
  {
    TypedValue = value;
    IsLeaf = isLeaf;
  }

  public string Name
  {
    get => _name;
    protected set => _name = value;
  }

  public object Value => TypedValue;
  public T TypedValue { get; }
  public bool IsLeaf { get; }
  public List<IBrowserNode> Children { get; } = new();

  /// <summary>
  /// The walk is pre-order: a leaf yields itself before its children's leaves, so a leaf that has
  /// children contributes both.
  /// </summary>
  public IEnumerable<IBrowserNode> GetLeaves()
  {
    if (IsLeaf) yield return this;
    foreach (var folder in Children)
    {
      foreach (var leaf in folder.GetLeaves())
      {
        yield return leaf;
      }
    }
  }
}

public class FolderNode : BrowserNode<FolderItemInfo>
{
  private readonly bool _isDummyFolder;

  internal FolderNode(FolderItemInfo value) : base(value, false)
  {
    _isDummyFolder = value == ElementNamesUtils.DummyFolderInfo;
    Name = value?.Name ?? string.Empty;
  }

  internal bool IsDummyFolder => _isDummyFolder;
}

public class ViewElementNode<TView> : BrowserNode<TView> where TView : View
{
  internal ViewElementNode(TView value) : base(value, true)
  {
    Name = ElementNamesUtils.GetViewName(TypedValue);
  }
}
