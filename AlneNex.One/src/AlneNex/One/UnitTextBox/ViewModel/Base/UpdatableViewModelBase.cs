/*
 * Reconciles a bound list with a fresh source by key: stale items are removed and new ones
 * appended, so items already present keep their place and order.
 */
using AlneNex.One.Commons.ViewModel;
using System;
using System.Collections.Generic;

namespace AlneNex.One.UnitTextBox.ViewModel.Base
{
    public abstract class UpdatableViewModelBase : ValidationViewModelBase
    {
        public abstract void Update();

        /// <summary>
        /// Source items are dropped if their key equals default, repeats an earlier key (the first
        /// wins) or makes Comparer throw. Target items with no match, or whose key throws, are
        /// removed, and the unmatched source items are appended. Example: target keys 1,2,3 and
        /// source keys 2,4 give 2,4.
        /// </summary>
        protected void UpdateCollection<T, Tkey>(
            IList<T> target,
            IEnumerable<T> source,
            Func<T, Tkey> Comparer) where Tkey : IEquatable<Tkey>
        {
            var filteredSource = new Dictionary<Tkey, T>();
            foreach (var e in source)
            {
                try
                {
                    var Key = Comparer(e);
                    if (!Key.Equals(default)) filteredSource.Add(Key, e);
                }
                catch
                {
                    continue;
                }
            }

            List<int> tracker = new();
            int count = 0;
            foreach (var e in target)
            {
                Tkey Key = default;
                try
                {
                    Key = Comparer(e);
                    // A matched key is taken out of the map, so a second target item with the same
                    // key is removed.
                    if (filteredSource.ContainsKey(Key))
                    {
                        filteredSource.Remove(Key);
                    }
                    else
                    {
                        tracker.Add(count);
                    }
                }
                catch
                {
                    tracker.Add(count);
                }
                count++;
            }
            // Removing from the highest index down keeps the remaining stored positions valid.
            tracker.Sort();
            tracker.Reverse();

            foreach (int t in tracker)
                target.RemoveAt(t);
            foreach (var e in filteredSource)
                target.Add(e.Value);
        }
    }
}
