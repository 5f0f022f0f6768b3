/*
 * Resolves the ids in the UI selection to elements of one type through the given document, and can
 * replace each selected group with its direct members. Results come out lazily, so nothing is read
 * until the caller enumerates them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.Revit.Enums;

namespace AlneNex.One.Revit.Extensions;

/// <summary>
/// Selection Extensions to Revit UIDocument
/// </summary>
public static class SelectionExtensions
{
    /// <summary>
    /// This is an extension method to return specific selected Revit Elements based on the type provided
    /// Example: uiDocument.Selection.GetElements&lt;Wall&gt;()
    /// It accepts one parameter, Revit Document and return all selected Wall elements
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="selection"></param>
    /// <param name="document"></param>
    /// <param name="groupMode"></param>
    /// <returns></returns>
    public static IEnumerable<T> GetElements<T>(this Selection selection,
        Document document, GroupSelectionMode groupMode = GroupSelectionMode.KeepGroup)
        where T : Element
    {
        // find selected elements IDs
        var _selectionIds = selection.GetElementIds();
        // Because the method uses yield, even the selection ids are read only when enumeration
        // starts, not when GetElements is called.
        foreach (var selectedId in _selectionIds)
        {
            var _element = document.GetElement(selectedId);
            // IMPORTANT: Note the groupMode parameter
            if (groupMode == GroupSelectionMode.ExpandMembers && _element is Group _group)
            {
                var _children = _group.GetMemberIds().Select(memberId => document.GetElement(memberId));
                foreach (var _child in _children)
                {
                    // Only direct members are checked: a nested group is yielded when T matches
                    // Group but is never opened, and a null lookup fails the type test and is
                    // skipped.
                    if (_child is T child)
                    {
                        yield return child;
                    }
                }
            }
            else if (_element is T t)
            {
                yield return t;
            }
        }
    }
}
