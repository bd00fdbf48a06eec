using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    /// <summary>
    /// Wrapper around native Word's <see cref="Microsoft.Office.Interop.Word.Bookmarks"/> class.
    /// </summary>
    public class ManagedBookmarks : ManagedObject, IEnumerable<ManagedBookmark>
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Interop.Word.Bookmarks"/> object.
        /// </summary>
        public Bookmarks ManagedObject => InnerObject as Bookmarks;

        /// <summary>
        /// Gets the number of bookmarks.
        /// </summary>
        public int Count { get { return ManagedObject.Count; } }

        /// <summary>
        /// Gets the bookmark with the given name or index.
        /// </summary>
        public ManagedBookmark this[object index] => Wrap(ManagedObject[index], x => new ManagedBookmark(x));

        /// <summary>
        /// Gets or sets a value that indicates whether hidden bookmarks and bookmarks in 
        /// deleted tracked revisions are part of the Bookmarks collection.
        /// </summary>
        public bool ShowHidden
        {
            get { return ManagedObject.ShowHidden; }
            set { ManagedObject.ShowHidden = value; }
        }

        /// <summary>
        /// Creates a <see cref="ManagedBookmarks"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedBookmarks(Bookmarks comObject)
            : base(comObject) { }

        /// <summary>
        /// Determines whether the specified bookmark exists.
        /// </summary>
        /// <returns>Returns <c>true</c> if the bookmark exists; otherwise, <c>false</c>.</returns>
        public bool Exists(string name)
        {
            return ManagedObject.Exists(name);
        }

        /// <summary>
        /// Returns an enumerator that iterates across the collection.
        /// </summary>
        public new IEnumerator<ManagedBookmark> GetEnumerator()
        {
            return GetEnumerator<Bookmark, ManagedBookmark>(ManagedObject, x => new ManagedBookmark(x));
        }

        /// <summary>
        /// Returns an enumerator that iterates across the collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
