using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;

namespace ManagedOffice
{
    /// <summary>
    /// Defines the Managed <see cref="Microsoft.Office.Interop.Word.Comment"/> class.
    /// </summary>
    public class ManagedComment : ManagedObject
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Interop.Word.Comment"/> object.
        /// </summary>
        public Comment ManagedObject => InnerObject as Comment;

        /// <summary>
        /// Gets the Managed <see cref="ManagedRange"/> object of the specified Comment.
        /// </summary>
        public ManagedRange Range => Wrap(ManagedObject.Range, x => new ManagedRange(x));

        /// <summary>
        /// Gets or sets the author of the comment.
        /// </summary>
        public string Author
        {
            get { return ManagedObject.Author; }
            set { ManagedObject.Author = value; }
        }

        /// <summary>
        /// Creates a <see cref="ManagedComment"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedComment(Comment comObject)
            : base(comObject)
        {
        }
    }
}
