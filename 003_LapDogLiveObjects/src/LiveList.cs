/*
 * A List<T> that announces its own changes. Each mutating method runs the base operation first and
 * then raises two events: SignalUpdate, with the operation's name as its message, and
 * SignalListUpdate, with the added items, the removed items and an operation code. Reverse and
 * Sort only change order, so they raise SignalUpdate alone. Because these members hide List<T>'s
 * members instead of overriding them, calls made through a List<T>, IList<T> or other base
 * reference reach the plain methods and raise nothing.
 */
using System;
using System.Collections.Generic;

namespace LapDog.LiveObjects
{
    /// <summary>
    /// List type with live specialization.
    /// </summary>
    /// <typeparam name="T">type of object entried into the lst</typeparam>
    public class LiveList<T> : List<T>, ILiveObject
    {
        #region List extensions
        public LiveList() : base()
        { }

        public LiveList(IEnumerable<T> collection) : base(collection)
        { }

        public LiveList(int capacity) : base(capacity)
        { }
        #endregion

        #region List modifications
        public new T this[int index]
        {
            get { return base[index]; }
            set
            {
                // The replaced item is read before the write, so the event can report it as
                // removed and the new value as added.
                T oldItem = base[index];
                base[index] = value;
                EvokeUpdate(this, "[]");
                SignalListUpdate(this, new ListUpdateEventArgs(new T[] { value }, new T[] { oldItem }, ListUpdateOperation.Indexer));
            }
        }

        public new void Add(T item)
        {
            base.Add(item);
            EvokeUpdate(this, "Add");
            SignalListUpdate(this, new ListUpdateEventArgs(new T[] { item }, null, ListUpdateOperation.Add));
        }

        public new void AddRange(IEnumerable<T> collection)
        {
            base.AddRange(collection);
            EvokeUpdate(this, "AddRange");
            // The event carries the caller's collection object itself, not a copy. It is raised
            // even when that collection is empty.
            SignalListUpdate(this, new ListUpdateEventArgs(collection, null, ListUpdateOperation.AddRange));
        }

        public new void Clear()
        {
            // The items are copied out before the base clear so the event can still report every
            // removed item. An empty list reports an empty array.
            T[] oldItems = new T[Count];
            CopyTo(oldItems, 0);
            base.Clear();
            EvokeUpdate(this, "Clear");
            SignalListUpdate(this, new ListUpdateEventArgs(null, oldItems, ListUpdateOperation.Clear));
        }

        public new void Insert(int index, T item)
        {
            base.Insert(index, item);
            EvokeUpdate(this, "Insert");
            // The event carries the inserted item but not the index it went to; InsertRange below
            // does the same.
            SignalListUpdate(this, new ListUpdateEventArgs(new T[] { item }, null, ListUpdateOperation.Insert));
        }

        public new void InsertRange(int index, IEnumerable<T> collection)
        {
            base.InsertRange(index, collection);
            EvokeUpdate(this, "InsertRange");
            SignalListUpdate(this, new ListUpdateEventArgs(collection, null, ListUpdateOperation.InsertRange));
        }

        public new bool Remove(T item)
        {
            // Nothing is raised when the item is absent. List<T>.Remove removes only the first
            // equal item, and that is the item reported.
            if (base.Remove(item))
            {
                EvokeUpdate(this, "Remove");
                SignalListUpdate(this, new ListUpdateEventArgs(null, new T[] { item }, ListUpdateOperation.Remove));
                return true;
            }
            else
            {
                return false;
            }
        }

        public new int RemoveAll(Predicate<T> match)
        {
            // Matches are gathered before removal because afterwards they are gone, so the
            // predicate runs twice on each element. If nothing matched, no event is raised.
            IEnumerable<T> list = FindAll(match);
            int count = base.RemoveAll(match);
            if (count > 0)
            {
                EvokeUpdate(this, "RemoveAll");
                SignalListUpdate(this, new ListUpdateEventArgs(null, list, ListUpdateOperation.RemoveAll));
            }
            return count;
        }

        public new void RemoveAt(int index)
        {
            // The item is read first so its value can be reported. An out-of-range index throws
            // here, before anything changes.
            T item = base[index];
            base.RemoveAt(index);
            EvokeUpdate(this, "RemoveAt");
            // As with Remove, the removed item is reported even when it is null.
            SignalListUpdate(this, new ListUpdateEventArgs(null, new T[] { item }, ListUpdateOperation.RemoveAt));
        }

        public new void RemoveRange(int index, int count)
        {
            // GetRange copies the slice before it is removed. Bad arguments throw there, before
            // the list changes.
            IEnumerable<T> list = GetRange(index, count);
            base.RemoveRange(index, count);
            EvokeUpdate(this, "RemoveRange");
            SignalListUpdate(this, new ListUpdateEventArgs(null, list, ListUpdateOperation.RemoveRange));
        }

        public new void Reverse()
        {
            // No ListUpdateOperation exists for reordering, so only the plain signal is raised
            // here and in the Sort overloads.
            base.Reverse();
            EvokeUpdate(this, "Reverse");
        }

        public new void Reverse(int index, int count)
        {
            base.Reverse(index, count);
            EvokeUpdate(this, "Reverse");
        }

        public new void Sort()
        {
            base.Sort();
            EvokeUpdate(this, "Sort");
        }

        public new void Sort(Comparison<T> comparison)
        {
            base.Sort(comparison);
            EvokeUpdate(this, "Sort");
        }

        public new void Sort(IComparer<T> comparer)
        {
            base.Sort(comparer);
            EvokeUpdate(this, "Sort");
        }

        public new void Sort(int index, int count, IComparer<T> comparer)
        {
            base.Sort(index, count, comparer);
            EvokeUpdate(this, "Sort");
        }
        #endregion

        #region LiveList Members
        /// <summary>
        /// The kinds reported in SignalListUpdate. The reordering methods have no entry here.
        /// </summary>
        public enum ListUpdateOperation
        {
            Indexer,
            Add,
            AddRange,
            Clear,
            Insert,
            InsertRange,
            Remove,
            RemoveAll,
            RemoveAt,
            RemoveRange
        }

        /// <summary>
        /// For add operations RemovedItems is null, and for remove and clear operations AddedItems
        /// is null. The indexer fills both, with one item each.
        /// </summary>
        public class ListUpdateEventArgs
        {
            private IEnumerable<T> added;
            public IEnumerable<T> AddedItems
            {
                get { return added; }
            }
            private IEnumerable<T> removed;
            public IEnumerable<T> RemovedItems
            {
                get { return removed; }
            }
            private ListUpdateOperation operation;
            public ListUpdateOperation Operation
            {
                get { return operation; }
            }
            public ListUpdateEventArgs(IEnumerable<T> added, IEnumerable<T> removed, ListUpdateOperation operation)
            {
                this.added = added;
                this.removed = removed;
                this.operation = operation;
            }
        }

        public delegate void ListUpdateDelegate(LiveList<T> sender, ListUpdateEventArgs e);
        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check. SignalUpdate has
        /// no such handler, so EvokeUpdate checks it first.
        /// </summary>
        public event ListUpdateDelegate SignalListUpdate = delegate { };

        private void EvokeUpdate(Object in_object, String in_message)
        {
            if(SignalUpdate != null)
            {
                SignalUpdate(in_object, in_message);
            }
        }
        #endregion

        #region ILiveObject Members
        public event UpdateDelegate SignalUpdate;
        #endregion

    }
}
