/*
 * Holds the tree algorithms used by the tree items and converters. They cover last-visible-sibling
 * tests, ancestor checks, depth-first flattening, leaf collection, and three-state check
 * propagation. Propagation runs in two directions: PropagateCheckedChanged copies a definite state
 * down to the children, and VerifyCheckedState recomputes a parent from its children and keeps
 * walking upward while the state changes. Both write through SetIsChecked so that they do not
 * re-enter the IsChecked setter. Root items have no parent, so sibling tests use the manager's
 * Children list for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.Commons.TreeGrid
{
    public static class TreeItemExtensions
    {
        public static bool IsLastVisibleChild(this ITreeItem item)
        {
            // Only children whose IsVisible is true count, so hidden and not-yet-computed items
            // are passed over when finding the last one.
            return item.IsLastChild(d => d.IsVisible!=null && d.IsVisible.Value);
        }

        public static bool IsLastChild(this ITreeItem item)
        {
           // Root items have no parent, so their siblings are the manager's top-level Children.
           var children = item.Parent != null ? item.Parent.Children : item.Manager.Children;
           return children.Last()==item;
        }


        /// <summary>
        /// This indicates if the item is last child with respect to a specific condition
        /// </summary>
        /// <param name="item"></param>
        /// <param name="condition"> It indicates that a child item should be checked further if it filters the current item</param>
        /// <returns></returns>
        public static bool IsLastChild(this ITreeItem item,Func<ITreeItem, bool> condition)
        {
            var children = item.Parent != null ? item.Parent.Children : item.Manager.Children;
            // Returns false when no sibling meets the condition or the sibling list is null.
            return children?.LastOrDefault(condition) == item;
        }

        /// <summary>
        /// Walks upward recursively and returns true at the first ancestor that is not expanded; a
        /// root item returns false.
        /// </summary>
        public static bool IsAnyParentCollapsed(this ITreeItem item)
        {
            var parent = item.Parent;
            if (parent==null)
            {
                return false;
            }
            if (!parent.IsExpanded)
            {
                return true;
            }
            return parent.IsAnyParentCollapsed();
        }

        /// <summary>
        /// Infers if any ancestor of an item fires a predicate.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="condition"> A predicate for the desired condition on the ancestors (parent)</param>
        /// <returns></returns>
        public static bool AnyAncestor(this ITreeItem item, Predicate<ITreeItem> condition)
        {
            // Keeps walking after a match, so the condition runs on every ancestor. An exception
            // stops the walk but keeps any match already found, and a null condition gives false.
            var targetParent = item.Parent;
            var match= false;
            while (targetParent != null)
            {
                try
                {
                    if (condition != null && condition(targetParent))
                    {
                        match = true;
                    }
                }
                catch (Exception)
                {
                    break;
                }
                targetParent = targetParent.Parent;
            }
            return match;
        }

        /// <summary>
        /// Flatten all the visible descendents.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static IEnumerable<ITreeItem> VisibleDescendents(this ITreeItem item)
        {
            // Hidden children are skipped along with their whole subtrees, even if items inside
            // them are visible.
            return item.Children.Flatten(i => i.IsVisible == true);
        }

        /// <summary>
        /// Make a linear list  of all children of a tree
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootItems"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> rootItems, Predicate<T> condition = null) where T : ITreeItem
        {
            return rootItems.Flatten(child => child.Children?.OfType<T>(), condition);
        }

        /// <summary>
        /// Make a linear list  of all children of a tree
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="childrenSelector"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, 
                                                                       Func<T, 
                                                                       IEnumerable<T>> childrenSelector,
                                                                       Predicate<T> condition = null)
        {
            // Walks depth-first in pre-order with an explicit stack of enumerators instead of
            // recursion, so deep trees do not recurse. For A with children B and C, where B has
            // child D, it yields A, B, D, C. An item that fails the condition is skipped with all
            // its descendants. The results are produced lazily as the caller enumerates.
            Stack<IEnumerator<T>> stack = new Stack<IEnumerator<T>>();
            var enumerator = source.GetEnumerator();

            try
            {
                while (true)
                {
                    while (enumerator.MoveNext())
                    {
                        T localCurrent = enumerator.Current;

                        if (condition != null && !condition(localCurrent))
                        {
                            continue;
                        }
                        yield return localCurrent;

                        // find children of localCurrent item or not
                        var localCurrentChildren = childrenSelector(localCurrent);
                        // if there are any children 
                        if (localCurrentChildren != null)
                        {
                            // The parent level's enumerator is saved so the walk can resume at the
                            // next sibling once this child list runs out.
                            stack.Push(enumerator);
                            enumerator = localCurrentChildren.GetEnumerator();
                        }
                    }

                    // no more children then get back to the last saved in the stack current item to traverse the rest of the item in the same level
                    if (stack.Count == 0) break;//finish , cause there is no more items

                    enumerator.Dispose();
                    enumerator = stack.Pop();
                }
            }
            finally
            {
                // Runs when enumeration ends or the caller stops early, and disposes the current
                // enumerator and every saved one.
                enumerator.Dispose();
                while (stack.Count!=0)
                {
                    stack.Pop().Dispose();
                }
            }
        }

        /// <summary>
        /// Pushes a definite state to children that differ, recursing downward only, and then
        /// recomputes this item from its children. A mixed (null) state is not pushed down. When
        /// checking, children whose IsVisible is false are left as they are, so this item can
        /// become mixed. Unchecking reaches hidden children too. The upward step only asks the
        /// parent to recompute its state.
        /// </summary>
        public static void PropagateCheckedChanged(this ITreeItem treeItem, bool upTree, bool downTree)
        {
            var currentCheck = treeItem.IsChecked;
            if (downTree)
            {
                if (currentCheck != null)
                {
                    if (treeItem.Children != null)
                    {
                        foreach (var child in treeItem.Children)
                        {
                            if (child.IsChecked != currentCheck)
                            {
                                if (currentCheck == true)
                                {
                                    if (child.IsVisible == false)
                                        continue;
                                }
                                child.SetIsChecked(currentCheck);
                                TreeItemExtensions.PropagateCheckedChanged(child, false, true);
                            }
                        }
                        treeItem.VerifyCheckedState();
                    }
                }
            }
            if (upTree)
            {
                if (treeItem.Parent != null)
                {
                    treeItem.Parent.VerifyCheckedState();
                }
            }
        }

        /// <summary>
        /// Sets this item to the state shared by all its children, or to null if they differ. For
        /// example, children [true, true] give true and [true, false] give null. An item without
        /// children is left unchanged. A change continues upward only.
        /// </summary>
        public static void VerifyCheckedState(this ITreeItem treeItem)
        {
            var children = treeItem.Children;
            if (children == null || !children.Any()) return;

            var isChecked = children.First().IsChecked;
            foreach (var check in children.Select(i=>i.IsChecked))
            {
                if (check != isChecked)
                {
                    isChecked = null;
                    break;
                }
            }

            if (treeItem.IsChecked!= isChecked)
            {
                treeItem.SetIsChecked(isChecked);
                if (treeItem.Parent != null)  
                {
                    treeItem.PropagateCheckedChanged(true, false);
                }
            }

        }

        /// <summary>
        /// Collects, in depth-first order, every item with no children below any of the given
        /// nodes; a childless node counts as its own leaf.
        /// </summary>
        public static List<ITreeItem> GetLeafNodes(this IEnumerable<ITreeItem> nodes)
        {
            return nodes.SelectMany(n => n.GetLeafNodes()).ToList();
        }
        
        
        public static List<ITreeItem> GetLeafNodes(this ITreeItem node)
        {
            var leafNodes = new List<ITreeItem>();
            AddLeafNodes(node, leafNodes);
            return leafNodes;
        }
        
        
        private static void AddLeafNodes(ITreeItem node, List<ITreeItem> leafNodes)
        {
            if (node.Children == null || !node.Children.Any())
            {
                leafNodes.Add(node);
            }
            else
            {
                foreach (var child in node.Children)
                {
                    AddLeafNodes(child, leafNodes);
                }
            }
        }
    }
}
