using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;

namespace ManagedOffice
{
    /// <summary>
    /// Defines the Managed <see cref="Microsoft.Office.Interop.Word.Bookmark"/> class.
    /// </summary>
    public class ManagedBookmark : ManagedObject
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Interop.Word.Bookmark"/> object.
        /// </summary>
        public Bookmark ManagedObject => InnerObject as Bookmark;

        /// <summary>
        /// Gets the name of the bookmark.
        /// </summary>
        public string Name 
        { 
            get { return ManagedObject.Name; }
        }

        /// <summary>
        /// Gets the Managed <see cref="ManagedRange"/> object of the specified bookmark.
        /// </summary>
        public ManagedRange Range
        {
            get { return new ManagedRange(ManagedObject.Range); }
        }

        /// <summary>
        /// Gets the start position of the bookmark in the document.
        /// </summary>
        public int Start
        {
            get { return ManagedObject.Start; }
        }

        /// <summary>
        /// Gets the end position of the bookmark in the document.
        /// </summary>
        public int End
        {
            get { return ManagedObject.End; }
        }

        /// <summary>
        /// Creates a <see cref="ManagedBookmark"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedBookmark(Bookmark comObject)
            : base(comObject) { }
    }
}
