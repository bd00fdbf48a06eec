/*
 * Thread-safe queue where items added with EnqueueAtStart are dequeued ahead of every regular
 * item. Regular items are appended to _queue and leave from its front. Jumped items are inserted
 * at the front of _stack and leave from its end, so they too come out in insertion order. Every
 * member except Count locks on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelmeFen.Realtime
{
    class ConcurrentQueueWithJump<T>
        where T : class
    {
        public double Count => _queue.Count + _stack.Count;

        /// <summary>
        /// Takes up to maxItems items under a single lock, jumped items first. A maxItems of zero
        /// or less returns an empty array and false. Null entries are removed from the lists but
        /// left out of the chunk.
        /// </summary>
        public bool TryDequeueChunk(int maxItems, out T[] items)
        {
            var chunk = new List<T>();
            lock (this)
            {
                while (chunk.Count < maxItems && Count > 0)
                {
                    T block = default;
                    if (_stack.Count > 0)
                    {
                        // Example: EnqueueAtStart(A) then EnqueueAtStart(B) leaves _stack as [B,
                        // A], so A is taken first.
                        block = _stack[_stack.Count - 1];
                        _stack.RemoveAt(_stack.Count - 1);
                    }
                    else if (_queue.Count > 0)
                    {
                        block = _queue[0];
                        _queue.RemoveAt(0);
                    }

                    if (block != null)
                    {
                        chunk.Add(block);
                    }
                }

                items = chunk.ToArray();
                return items.Any();
            }
        }

        /// <summary>
        /// Unlike TryDequeueChunk, a null item taken from either list is returned here, together
        /// with true.
        /// </summary>
        public bool TryDequeue(out T item)
        {
            lock (this)
            {
                if (_stack.Count > 0)
                {
                    item = _stack[_stack.Count - 1];
                    _stack.RemoveAt(_stack.Count - 1);
                    return true;
                }
                if (_queue.Count > 0)
                {
                    item = _queue[0];
                    _queue.RemoveAt(0);
                    return true;
                }
                item = default;
                return false;
            }
        }

        public void Enqueue(T item)
        {
            lock (this)
            {
                _queue.Add(item);
            }
        }

        public void EnqueueAtStart(T item)
        {
            lock (this)
            {
                _stack.Insert(0, item);
            }
        }

        public bool Contains(T block)
        {
            lock (this)
            {
                return _stack.Contains(block) || _queue.Contains(block);
            }
        }

        public void Remove(T block)
        {
            lock (this)
            {
                // Only the first equal item is removed, and _queue is searched only when _stack
                // has no match.
                if (!_stack.Remove(block))
                {
                    _queue.Remove(block);
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                lock (this)
                {
                    return _stack.Count == 0 && _queue.Count == 0;
                }
            }
        }

        public void Clear()
        {
            lock (this)
            {
                _stack.Clear();
                _queue.Clear();
            }
        }

        private readonly List<T> _queue = new List<T>();
        private readonly List<T> _stack = new List<T>();
    }
}
