using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MelmeFen.ViewModels.Tags
{
    public class TagGroup<T> where T : DocTagViewModel
    {
        // All tags in the group, in the order they were added.
        private readonly List<T> _tags = new List<T>();

        // Tags in the group that are valid.
        private readonly List<T> _validTags = new List<T>();

        /// <summary>
        /// Adds tag to the group.
        /// </summary>
        public void Add(T tag)
        {
            _tags.Add(tag);
            OnTagAdded(tag);
            tag.PropertyChanged += OnTagPropertyChanged;

            if (IsTagValid(tag))
            {
                AddValidTag(tag);
            }
        }

        /// <summary>
        /// Removes tag from the group.
        /// </summary>
        public bool Remove(T tag)
        {
            if (_tags.Remove(tag))
            {
                tag.PropertyChanged -= OnTagPropertyChanged;
                OnTagRemoved(tag);
                RemoveValidTag(tag);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets all tags in the group.
        /// </summary>
        public IReadOnlyList<T> Tags => _tags;

        /// <summary>
        /// Gets the valid tags in the group.
        /// </summary>
        public IReadOnlyList<T> ValidTags => _validTags;

        /// <summary>
        /// Gets a value indicating whether the group is empty.
        /// </summary>
        public bool IsEmpty => _tags.Count == 0;

        public event CollectionChangeEventHandler ValidTagsChanged;

        // Override the methods below to implement group tag life cycle behavior.

        /// <inheritdoc cref="Add(T)"/>
        protected virtual void OnTagAdded(T tag)
        {
        }

        /// <inheritdoc cref="Remove(T)"/>
        protected virtual void OnTagRemoved(T tag)
        {
        }

        protected virtual void OnTagPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DocTagViewModel.IsIgnored))
            {
                var tag = (T)sender;
                if (IsTagValid(tag))
                {
                    if (!_validTags.Contains(tag))
                    {
                        AddValidTag(tag);
                    }
                }
                else
                {
                    RemoveValidTag(tag);
                }
            }
        }

        protected virtual void OnValidTagsChanged(CollectionChangeEventArgs e)
        {
            ValidTagsChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Overriding classes can change the behavior of which tags are to be <see cref="ValidTags"/>.
        /// </summary>
        protected virtual bool IsTagValid(T tag) => !tag.IsIgnored;

        private void AddValidTag(T tag)
        {
            _validTags.Add(tag);

            OnValidTagsChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, tag));
        }

        private void RemoveValidTag(T tag)
        {
            if (_validTags.Remove(tag))
            {
                OnValidTagsChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, tag));
            }
        }
    }
}
