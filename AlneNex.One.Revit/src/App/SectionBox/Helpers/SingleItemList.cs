/*
 * Holds exactly one value and exposes it as a read-only list through the non-generic IList and the
 * generic IList<T> and IReadOnlyList<T>. Every member is implemented explicitly, so callers reach
 * it only through one of those interfaces. Count is always 1, the indexers accept only index 0,
 * and every member that would change the list throws NotSupportedException. Enumeration goes
 * through a private enumerator that yields the value once.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace App.SectionBox.Helpers;

internal sealed class SingleItemList<T>(T item) : IList, IList<T>, IReadOnlyList<T>
{
    private readonly T item = item;

    IEnumerator IEnumerable.GetEnumerator() => new SingleItemEnumerator(this.item);

    int ICollection.Count => 1;

    bool ICollection.IsSynchronized => false;
    object ICollection.SyncRoot => this;

    /// <summary>
    /// Writes only the single value at arrayIndex; Array.SetValue throws if that index is outside
    /// the array.
    /// </summary>
    void ICollection.CopyTo(Array array, int arrayIndex) {
        array.SetValue(this.item, arrayIndex);
    }

    object? IList.this[int index] {
        get => index == 0 ? this.item : throw new ArgumentOutOfRangeException(nameof(index));
        set => throw new NotSupportedException();
    }

    bool IList.IsFixedSize => true;
    bool IList.IsReadOnly => true;

    int IList.Add(object? value) => throw new NotSupportedException();
    void IList.Clear() => throw new NotSupportedException();
    /// <summary>
    /// The cast needs value to be convertible to T, otherwise it throws instead of returning false.
    /// </summary>
    bool IList.Contains(object? value) => EqualityComparer<T>.Default.Equals(this.item, (T)value);
    int IList.IndexOf(object? value) => EqualityComparer<T>.Default.Equals(this.item, (T)value) ? 0 : -1;
    void IList.Insert(int index, object? value) => throw new NotSupportedException();
    void IList.RemoveAt(int index) => throw new NotSupportedException();
    void IList.Remove(object? value) => throw new NotSupportedException();

    IEnumerator<T> IEnumerable<T>.GetEnumerator() => new SingleItemEnumerator(this.item);

    int IReadOnlyCollection<T>.Count => 1;
    T IReadOnlyList<T>.this[int index] => index == 0 ? this.item : throw new ArgumentOutOfRangeException(nameof(index));

    int ICollection<T>.Count => 1;
    bool ICollection<T>.IsReadOnly => true;

    void ICollection<T>.Add(T value) => throw new NotSupportedException();
    void ICollection<T>.Clear() => throw new NotSupportedException();
    bool ICollection<T>.Contains(T value) => EqualityComparer<T>.Default.Equals(this.item, value);
    void ICollection<T>.CopyTo(T[] array, int arrayIndex)
    {
        array[arrayIndex] = this.item;
    }

    bool ICollection<T>.Remove(T value) => throw new NotSupportedException();

    T IList<T>.this[int index]
    {
        get => index == 0 ? this.item : throw new ArgumentOutOfRangeException(nameof(index));
        set => throw new NotSupportedException();
    }

    int IList<T>.IndexOf(T value) => EqualityComparer<T>.Default.Equals(this.item, value) ? 0 : -1;
    void IList<T>.Insert(int index, T value) => throw new NotSupportedException();
    void IList<T>.RemoveAt(int index) => throw new NotSupportedException();

    private sealed class SingleItemEnumerator(T item) : IEnumerator<T>
    {
        private readonly T item = item;
        /// <summary>
        /// Starts false, so the first MoveNext positions on the value; Current returns the value
        /// whatever the position.
        /// </summary>
        private bool finished;

        object? IEnumerator.Current => this.item;
        T IEnumerator<T>.Current => this.item;

        /// <summary>
        /// The first call sets finished and returns the assigned true, so foreach sees the value
        /// once; later calls return false until Reset clears the flag.
        /// </summary>
        bool IEnumerator.MoveNext() {
            if (!this.finished) {
                return this.finished = true; // move to the element
            } else {
                return false; // move past the end of the iterator
            }
        }

        void IEnumerator.Reset() {
            this.finished = false;
        }

        void IDisposable.Dispose() { }
    }
}
