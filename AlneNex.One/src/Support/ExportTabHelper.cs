/*
 * Turns family types into a three-level tree of category, family and type nodes and keeps the
 * tree's check and export flags consistent. The types come either from the whole document or from
 * the current selection. GetListFamilyTypeInfo builds the tree. GetSelectedFamiliesInViewExport
 * clears the checks and then passes the selected family types to GetItem, including every member
 * of an attached group. SetValueToParents carries a change up to the root. GetAllFamilies reduces
 * a tree to its family nodes, and RetainOldChoices uses that to pair old and new nodes by text;
 * errors on single items are logged and skipped rather than thrown.
 */
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support;

partial class ExportTabHelper
{
    /// <summary>
    /// Built once from the constructor's document and used while building the tree to turn a
    /// symbol's category into the name that keys the category nodes.
    /// </summary>
    private readonly FamilyTypeManager getReferences;

    public ExportTabHelper(Autodesk.Revit.UI.UIDocument uidoc)
    {
        getReferences = new FamilyTypeManager(uidoc, false);
    }

    #region Get List/Tree contents

    /// <summary>
    /// Get list of families/types in categories
    /// </summary>
    /// <param name="uiDoc"></param>
    /// <param name="isEditable"></param>
    /// <param name="isSelected"></param>
    /// <returns></returns>
    public List<TreeViewInfo> GetListFamilyTypeInfo(Autodesk.Revit.UI.UIDocument uiDoc, bool isEditable, bool isSelected = false)
    {
        var ret = new List<TreeViewInfo>();
        var symbols = new List<FamilySymbol>();
        // The two sources differ only in which symbols they gather; both feed the same
        // tree-building loop below.
        if (isSelected)
        {
            symbols = GetSelectedSymbolInView(uiDoc, isEditable);
        }
        else
        {
            symbols = GetListSymbolInView(uiDoc.Document, isEditable);
        }

        // Lookups keyed by display text, so each category and family node is created once. A
        // family node and its link to its category are set up only on that family's first symbol;
        // later symbols just attach as types.
        var catTemp = new Dictionary<string, TreeViewInfo>();
        var famTemp = new Dictionary<string, TreeViewInfo>();
        foreach (var symbol in symbols)
        {
            var typeItem = new TreeViewInfo();
            typeItem.Name = symbol.Name;
            typeItem.UniqueId = symbol.UniqueId;
            typeItem.IsType = true;
            typeItem.IsExportable = true;

            // A failure on one symbol is logged and skips only that symbol; if it happens before
            // the type is attached, that type is missing from the tree.
            try
            {
                if (!famTemp.ContainsKey(symbol.Family.Name))
                {
                    var family = new TreeViewInfo();

                    family.Name = symbol.Family.Name;
                    family.CategoryType = Enum.Parse<FRCategoryTypes>(symbol.Category.CategoryType.ToString());
                    family.UniqueId = symbol.Family.UniqueId;
                    family.IsExportable = true;

                    famTemp[symbol.Family.Name] = family;

                    // Categories are keyed by this name and not by id, so two categories that give
                    // the same name share one node.
                    var param2 = getReferences.GetParentCategory(symbol.Category);
                    if (!catTemp.ContainsKey(param2))
                    {
                        var category2 = new TreeViewInfo();
                        category2.Name = param2;
                        category2.IsCategory = true;
                        category2.IsExpanded = true;

                        catTemp[param2] = category2;

                        ret.Add(category2);

                    }

                    family.ParentItem = catTemp[param2];
                    family.CategoryName = family.ParentItem.Name;
                    catTemp[param2].Children.Add(family);
                }

                typeItem.ParentItem = famTemp[symbol.Family.Name];
                typeItem.CategoryName = typeItem.ParentItem.CategoryName;
                famTemp[symbol.Family.Name].Children.Add(typeItem);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        // Sorting waits until all nodes exist, because children arrive in symbol order; for
        // example, types added as "B" then "A" end up as "A", "B". Category children are families
        // and family children are types.
        foreach (var item in catTemp)
        {
            item.Value.Children = item.Value.Children.OrderBy(i => i.Name).ToList();
        }

        foreach (var item in famTemp)
        {
            item.Value.Children = item.Value.Children.OrderBy(i => i.Name).ToList();
        }

        // Each category was added to the root list only once, so sorting it is all that remains.
        ret = ret.OrderBy(i => i.Name).ToList();
        return ret;
    }

    /// <summary>
    /// Preserve old choices when the UI reloads.
    /// </summary>
    public void RetainOldChoices(List<TreeViewInfo> oldLisOfFullCustomItems, List<TreeViewInfo> newLisOfFullCustomItems)
    {
        // Both trees are reduced to their family nodes first, so matching goes family by family
        // rather than across the whole hierarchy.
        var listOfRootItems1 = new List<TreeViewInfo>();
        foreach (var oldItem in oldLisOfFullCustomItems)
        {
            GetAllFamilies(oldItem, listOfRootItems1);
        }

        var lis2 = new List<TreeViewInfo>();
        foreach (var newItem in newLisOfFullCustomItems)
        {
            GetAllFamilies(newItem, lis2);
        }

        foreach (var parentItem in lis2)
        {
            // Pairing is by display text only: if two families share a name, the first match in
            // the old list wins. New families with no old counterpart are left as they are.
            var oldParentItem = listOfRootItems1.FirstOrDefault(i => i.Name == parentItem.Name); // get the same object with old tree view list
            if (oldParentItem != null)
            {
                oldParentItem.Name = parentItem.Name;
                foreach (var oldChildriItem in parentItem.Children)
                {

                    // Types inside a paired family are matched the same way, by text within that
                    // family's child list.
                    var childItem2 = oldParentItem.Children.FirstOrDefault(i =>
                        i.Name == oldChildriItem.Name); // get the same object with old tree view list
                    if (childItem2 != null)
                    {
                        childItem2.Name = oldChildriItem.Name;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a list of items all families within the selected family or type
    /// </summary>
    public List<TreeViewInfo> GetAllFamilies(TreeViewInfo cItem, List<TreeViewInfo> lstOfCustomItems, bool fillterChildrenOnly = false)
    {
        // A null list is replaced so the recursive calls have somewhere to collect into; the same
        // list is returned.
        lstOfCustomItems ??= new List<TreeViewInfo>();
        var childItem = cItem.Children;
        // A type node contributes its parent family, added only once; for example, three types of
        // one family yield that family a single time.
        if (cItem.IsType)
        {
            if (!lstOfCustomItems.Contains(cItem.ParentItem))
            {
                lstOfCustomItems.Add(cItem.ParentItem);
            }
        }
        else if (childItem != null)
        {
            foreach (var item in childItem)
            {
                // A child with a null child list marks cItem itself as the level to collect. It is
                // added without a duplicate check, and the loop stops because one such child is
                // enough.
                if (item.Children != null)
                {
                    GetAllFamilies(item, lstOfCustomItems, fillterChildrenOnly);
                }
                else
                {
                    lstOfCustomItems.Add(cItem);
                    break;
                }
            }
        }

        return lstOfCustomItems;
    }

    /// <summary>
    /// Return list items currently selected in view 
    /// </summary>
    /// <param name="uiDoc"></param>
    /// <param name="lstOfCustomItems"></param>
    public void GetSelectedFamiliesInViewExport(Autodesk.Revit.UI.UIDocument uiDoc, List<TreeViewInfo> lstOfCustomItems)
    {
        var selIds = uiDoc.Selection.GetElementIds();
        // Only the top-level items and their direct children are cleared; deeper nodes keep their
        // check state.
        lstOfCustomItems.ForEach(i => i.IsChecked = false);
        lstOfCustomItems.ForEach(i => i.Children.ForEach(c => c.IsChecked = false));

        foreach (var id in selIds)
        {
            var element = uiDoc.Document.GetElement(id);
            // An element with no type gives the invalid id and leaves eleType null, so it is
            // skipped below.
            var eleTypeTemp = element.GetTypeId();
            ElementType eleType = null;
            if (!eleTypeTemp.Equals(ElementId.InvalidElementId))
            {
                eleType = uiDoc.Document.GetElement(element.GetTypeId()) as ElementType;
            }

            var eleGroup = uiDoc.Document.GetElement(element.GroupId) as Group;
            // When the selected element belongs to an attached group, every member of that group
            // is handled instead and the element's own type is not used; for example, selecting
            // one door in a group of three doors passes all three door types.
            if (eleGroup != null)
            {
                var attachedElementIds = eleGroup.GetMemberIds();
                foreach (var eid in attachedElementIds)
                {
                    var ele = uiDoc.Document.GetElement(eid);
                    var typeIde = ele.GetTypeId();

                    // Reset for each member, so a member with no type does not reuse the previous
                    // member's type.
                    eleType = null;
                    if (!typeIde.Equals(ElementId.InvalidElementId))
                    {
                        eleType = uiDoc.Document.GetElement(ele.GetTypeId()) as ElementType;
                    }

                    if (eleType is FamilySymbol symbol)
                    {
                        var eleTypeTemp2 = uiDoc.Document.GetElement((eleType as FamilySymbol).Id);
                        GetItem(lstOfCustomItems, eleTypeTemp2 as FamilySymbol);
                    }
                }

                continue;
            }

            // Types that are not FamilySymbol, such as system types, are ignored.
            var eleAsType1 = eleType as FamilySymbol;
            if (eleAsType1 != null)
            {
                GetItem(lstOfCustomItems, eleAsType1); // It is a type in this revit document.
            }
        }
    }
    /// <summary>
    /// Sets the export option value for the item and all its parents, considering whether the item or its children should be checked.
    /// </summary>
    public void SetValueToParents(TreeViewInfo cItem)
    {
        // It is a child
        if (cItem.ParentItem != null)
        {
            // A parent is flagged when any checked child is partial, and Any over no checked
            // children gives false. The call then repeats one level up.
            cItem.ParentItem.ToExport = cItem.ParentItem.Children.Where(i => i.IsChecked).Any(i => i.ToExport);
            // After that, check the family itself
            SetValueToParents(cItem.ParentItem);
        }
        else // It is a family
        {
            // At the root the rule becomes All: every checked child must be partial, and with no
            // checked children All gives true. When the upward walk reaches the root, this
            // replaces the value the child step just set with Any.
            cItem.ToExport = cItem.Children.Where(i => i.IsChecked).All(i => i.ToExport);
        }
    }

    /// <summary>
    /// Get the parent item of the current UI item;
    /// </summary>
    public TreeViewInfo GetParent(TreeViewInfo cItem)
    {
        // Recurses until it reaches a node without a parent, so for a type it returns that type's
        // category node; a root returns itself.
        if (cItem.ParentItem != null)
        {
            return GetParent(cItem.ParentItem);
        }

        return cItem;
    }


    /// <summary>
    /// checks whether the selection is available or not.
    /// </summary>
    public bool IsSelectionAvailable()
    {
        // The document is fetched from the service registry at call time instead of using the
        // constructor's one, so it is whichever document is registered under that key now.
        var selIds = RevitContext.CurrentUiDocument.Selection.GetElementIds();
        return IsSelectionValid(selIds);
    }

    #endregion
}
