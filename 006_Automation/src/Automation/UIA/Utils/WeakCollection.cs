/*
 * Holds items through weak references so the collection does not keep them alive; dead entries are
 * pruned whenever the live items are read.
 */
using System;
using System.Collections.Generic;

namespace UIAText.Utils
{
    internal sealed class WeakCollection<T> where T : class
    {
        private readonly List<WeakReference<T>> _list = new List<WeakReference<T>>();

        public List<T> GetLiveItems()
        {
            List<T> result = new List<T>(_list.Count);

            
            //Performance optimization, not using LINQ. And also to remove zombie WeakEvents when GC claim the memory.
            var j = 0;
            // Compacts the list in place: each live reference slides down to index j, then the
            // tail is cut off. For [A, dead, B], B moves to slot 1 and RemoveRange(2, 1) drops the
            // leftover entry, returning [A, B].
            for (var i = 0; i != this._list.Count; i++)
            {
                if (this._list[i].TryGetTarget(out var target))
                {
                    result.Add(target);
                    if (i != j)
                    {
                        this._list[j] = this._list[i];
                    }
                    j++;
                }
            }
            _list.RemoveRange(j, this._list.Count - j);

            return result;
        }

        public void Add(T item)
        {
            var item2 = new WeakReference<T>(item);
            _list.Add(item2);
        }

        /// <summary>
        /// Removes only the first live entry that is the same instance; Add allows duplicates, and
        /// any dead entries passed over here remain until GetLiveItems runs.
        /// </summary>
        public bool Remove(T item)
        {
            for (var i = 0; i != this._list.Count; i++)
            {
                if (this._list[i].TryGetTarget(out var target))
                {
                    if (ReferenceEquals(target, item))
                    {
                        this._list.RemoveAt(i);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
