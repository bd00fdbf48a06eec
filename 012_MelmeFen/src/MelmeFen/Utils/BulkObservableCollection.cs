using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MelmeFen.Utils
{
    /// <summary>
    /// Provides a collection that supports data binding and additionally supports bulk operations: items can be
    /// modified without triggering an event as occurs when using the regular ObservableCollection.
    /// </summary>
    /// <typeparam name="T">Item type.</typeparam>
    public class BulkObservableCollection<T> : ObservableCollection<T>
    {
        private int _bulkOperationLevel;

        /// <summary>
        /// Initializes a new instance of the <see cref="Utils.BulkObservableCollection{T}"/> class.
        /// </summary>
        public BulkObservableCollection()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Utils.BulkObservableCollection{T}"/> class that
        /// contains elements copied from the specified list.
        /// </summary>
        /// <param name="list">The list from which the elements are copied.</param>
        /// <exception cref="System.ArgumentNullException">The list parameter cannot be null.</exception>
        public BulkObservableCollection(List<T> list)
            : base(list)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Utils.BulkObservableCollection{T}"/> class that
        /// contains elements copied from the specified collection.
        /// </summary>
        /// <param name="collection">The collection from which the elements are copied.</param>
        /// <exception cref="System.ArgumentNullException">The collection parameter cannot be null.</exception>
        public BulkObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Starts a bulk operation, where multiple changes can be made that will be notified collectively.
        /// </summary>
        /// <returns>The start of a using block.</returns>
        public IDisposable BeginBulkOperation()
        {
            _bulkOperationLevel++;
            return new BulkOperationHelper(this);
        }

        /// <summary>
        /// Resets the <see cref="Utils.BulkObservableCollection{T}"/> class, where multiple
        /// changes occurred that will be notified collectively.
        /// </summary>
        private void EndBulkOperation()
        {
            if (--_bulkOperationLevel == 0)
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_bulkOperationLevel == 0)
            {
                base.OnPropertyChanged(e);
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_bulkOperationLevel == 0)
            {
                base.OnCollectionChanged(e);
            }
        }

        private class BulkOperationHelper : IDisposable
        {
            private BulkObservableCollection<T> _collection;

            public BulkOperationHelper(BulkObservableCollection<T> collection)
            {
                _collection = collection;
            }

            public void Dispose()
            {
                if (_collection != null)
                {
                    _collection.EndBulkOperation();
                    _collection = null;
                }
            }
        }
    }
}
