/*
 * Adds a TryGetValue lookup to KeyedCollection that works whether or not the base class has built
 * its key dictionary yet; the constructors pass the comparer and threshold to the base.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MelmeFen.Utils
{
    /// <summary>
    /// KeyedCollection with an added TryGetValue method.
    /// </summary>
    public abstract class KeyedCollectionEx<TKey, TItem> : KeyedCollection<TKey, TItem>
    {
        protected KeyedCollectionEx()
        {
        }

        protected KeyedCollectionEx(IEqualityComparer<TKey>        comparer)
            : base(comparer)
        {
        }

        protected KeyedCollectionEx(IEqualityComparer<TKey> comparer, int dictionaryCreationThreshold)
            : base(comparer, dictionaryCreationThreshold)
        {
        }

        public bool TryGetValue(TKey key, out TItem item)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            // The base creates Dictionary only once the item count passes its creation threshold,
            // so below that the items must be scanned.
            if (Dictionary != null)
            {
                return Dictionary.TryGetValue(key, out item);
            }

            // no lookup dictionary has been created yet, so search the items one by one
            foreach (var item1 in Items)
            {
                var innerKey = GetKeyForItem(item1);
                // Items whose key is null are skipped, and the first match in list order wins.
                if (innerKey != null && Comparer.Equals(key, innerKey))
                {
                    item = item1;
                    return true;
                }
            }

            item = default;
            return false;
        }
    }
}
