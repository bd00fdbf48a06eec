/*
 * Wraps a Word Selection so callers get wrapper types instead of raw interop objects: getters
 * forward to the COM selection and return other wrappers, and methods copy their arguments into
 * object locals because the interop signatures take optional parameters by ref. Style and
 * Paragraphs go through the base Wrap helper, while Tables, Document and Range construct their
 * wrapper directly around the COM value.
 */
namespace ManagedOffice
{
    public class ManagedSelection : ManagedObject
    {
        /// <summary>
        /// canDispose defaults to true and is handed unchanged to the base constructor, which
        /// decides what the flag governs.
        /// </summary>
        public ManagedSelection(Microsoft.Office.Interop.Word.Selection selection, bool canDispose = true)
            : base(selection, canDispose)
        {
        }

        /// <summary>
        /// Every member reads the COM object through this cast, so an InnerObject that is not a
        /// Selection yields null here.
        /// </summary>
        public Microsoft.Office.Interop.Word.Selection ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Selection;

        /// <summary>
        /// get_Style returns object, so the as-cast yields null when Word hands back something
        /// other than a Style; that value then goes to Wrap with the ManagedStyle factory.
        /// </summary>
        public ManagedStyle Style => this.Wrap(this.ManagedObject.get_Style() as Microsoft.Office.Interop.Word.Style, x => new ManagedStyle(x));

        public Microsoft.Office.Interop.Word.WdStoryType StoryType => this.ManagedObject.StoryType;

        public ManagedTables Tables => new ManagedTables(this.ManagedObject.Tables);

        /// <summary>
        /// Passes true and the origin tag "sel", the same tag Paragraphs uses; ManagedWindow passes
        /// "win" in the same position.
        /// </summary>
        public ManagedDocument Document => new ManagedDocument(this.ManagedObject.Document, true, "sel");

        public ManagedRange Range => new ManagedRange(this.ManagedObject.Range);

        /// <summary>
        /// Start and End write straight through to Word, so setting either one moves the live
        /// selection in the document.
        /// </summary>
        public int Start
        {
            get { return this.ManagedObject.Start; }
            set { this.ManagedObject.Start = value; }
        }

        public int End
        {
            get { return this.ManagedObject.End; }
            set { this.ManagedObject.End = value; }
        }

        public ManagedParagraphs Paragraphs => this.Wrap(this.ManagedObject.Paragraphs, x => new ManagedParagraphs(x, "sel"));

        public void GoTo(
            Microsoft.Office.Interop.Word.WdGoToItem what,
            Microsoft.Office.Interop.Word.WdGoToDirection direction,
            System.Reflection.Missing value)
        {
            // GoTo takes every argument as ref object, so each value needs its own object
            // variable; name is Type.Missing so Word treats it as omitted, and count carries the
            // caller's Missing value the same way.
            object what_ = what;
            object to = direction;
            object count = value;
            object name = System.Type.Missing;
            this.ManagedObject.GoTo(ref what_, ref to, ref count, ref name);
        }

        public void TypeText(string text)
        {
            this.ManagedObject.TypeText(text);
        }

        public string Text
        {
            get { return this.ManagedObject.Text; }
            set { this.ManagedObject.Text = value; }
        }

        public void Delete(Microsoft.Office.Interop.Word.WdUnits unit, object count)
        {
            // Delete takes ref object parameters, so the enum and the count are boxed into locals
            // before the call.
            object unit_ = unit;
            object count_ = count;
            this.ManagedObject.Delete(ref unit_, ref count_);
        }

        public void InsertFile(string fileName, bool attachment)
        {
            // ConfirmConversions, Link and Attachment are Type.Missing so Word treats them as
            // omitted; the caller's attachment flag is boxed into Attachment_ and passed in the
            // last ref slot.
            object ConfirmConversions = System.Type.Missing;
            object Link = System.Type.Missing;
            string fileName_ = fileName;
            object Attachment = System.Type.Missing;

            object Attachment_ = attachment;
            this.ManagedObject.InsertFile(fileName_, ref ConfirmConversions, ref Link, ref Attachment, ref Attachment_);
        }

        public void TypeBackspace()
        {
            this.ManagedObject.TypeBackspace();
        }

        public void SetStyle(object prop)
        {
            object prop_ = prop;
            // set_Style takes ref object, so prop is passed as whatever the caller supplied,
            // copied to a local because a ref argument needs a variable.
            this.ManagedObject.set_Style(ref prop_);
        }

        public void Collapse(
            Microsoft.Office.Interop.Word.WdCollapseDirection direction = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart)
        {
            // With the default wdCollapseStart, a bare Collapse() leaves an insertion point where
            // the selection began.
            object direction_ = direction;
            this.ManagedObject.Collapse(ref direction_);
        }
    }
}
