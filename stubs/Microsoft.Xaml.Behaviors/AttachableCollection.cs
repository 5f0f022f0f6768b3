// Replacement for Microsoft.Xaml.Behaviors (outside library, not served): the collections of behaviors, triggers and actions; items added to an attached collection are attached to its element.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> attached = new List<T>();
        private DependencyObject associatedObject;

        protected AttachableCollection() => ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;

        public DependencyObject AssociatedObject => associatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject) return;
            associatedObject = dependencyObject;
            foreach (var item in this)
                AttachItem(item);
        }

        public void Detach()
        {
            foreach (var item in attached.ToList())
                DetachItem(item);
            associatedObject = null;
        }

        private void AttachItem(T item)
        {
            if (associatedObject == null || attached.Contains(item)) return;
            attached.Add(item);
            item.Attach(associatedObject);
        }

        private void DetachItem(T item)
        {
            if (attached.Remove(item)) item.Detach();
        }

        // Keeps the attached items equal to the collection's items.
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in attached.Except(this).ToList())
                DetachItem(item);
            foreach (var item in this)
                AttachItem(item);
        }
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    public class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }
}
