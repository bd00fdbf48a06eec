/*
 * Wraps a Word Window, returning its view, document, application and selection as wrappers and
 * forwarding focus and coordinate calls to Word. A static counter shared by every window records
 * whether a ScrollIntoView is in progress: ScrollIntoView increments it before calling Word and
 * decrements it in a finally block, and other code can read ScrollingIntoView to tell whether
 * activity was triggered by such a scroll.
 */
namespace ManagedOffice
{
    using System;
    using System.Threading;
    using PRITENOTextObjectModel;

    public class ManagedWindow : ManagedObject, PWATextObjectModel.IWindow
    {
        public Microsoft.Office.Interop.Word.Window ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Window;

        /// <summary>
        /// Static, so the level is shared by all windows and threads; it counts nested or
        /// overlapping scrolls rather than holding a flag, so two concurrent scrolls give 2 and
        /// ScrollingIntoView stays true until both finish.
        /// </summary>
        private static int _scrollIntoViewLevel;
        public static bool ScrollingIntoView => _scrollIntoViewLevel > 0;

        public ManagedView View => this.Wrap(this.ManagedObject.View, x => new ManagedView(x));

        public bool Active => this.ManagedObject.Active;

        public ManagedDocument Document => this.Wrap(this.ManagedObject.Document, x => new ManagedDocument(x, true, "win"));

        public ManagedApplication Application => this.Wrap(this.ManagedObject.Application, x => new ManagedApplication(x, true, "win"));

        public string Caption => this.ManagedObject.Caption;

        public ManagedSelection Selection => this.Wrap(this.ManagedObject.Selection, x => new ManagedSelection(x));

        public int Hwnd => this.ManagedObject.Hwnd;

        public ManagedWindow(Microsoft.Office.Interop.Word.Window comObject, string origin = "")
            : base(comObject, true, origin)
        {
        }

        public void ScrollIntoView(ManagedRange range)
        {
            // Raising the level before the COM call means any code Word runs synchronously during
            // the scroll already sees ScrollingIntoView as true.
            NotifyBeginScrollIntoView();
            try
            {
                var range_ = range.ManagedObject;
                object useDefaultValues = System.Type.Missing;
                this.ManagedObject.ScrollIntoView(range_, ref useDefaultValues);
            }
            finally
            {
                // Runs even when Word throws, so a failed scroll cannot leave the level stuck
                // above zero.
                NotifyEndScrollIntoView();
            }
        }

        public void SetFocus()
        {
            this.ManagedObject.SetFocus();
        }

        public ManagedRange RangeFromPoint(int x, int y)
        {
            // RangeFromPoint returns object; a result that is not a Range, including null,
            // produces null instead of a wrapper.
            var result = this.ManagedObject.RangeFromPoint(x, y) as Microsoft.Office.Interop.Word.Range;
            return result != null ? new ManagedRange(result) : null;
        }

        public void GetPoint(out int ScreenPixelsLeft, out int ScreenPixelsTop, out int ScreenPixelsWidth, out int ScreenPixelsHeight, ManagedRange obj)
        {
            // Unwraps the ManagedRange so Word receives the raw COM range; the four out values
            // come straight from Word.
            this.ManagedObject.GetPoint(out ScreenPixelsLeft, out ScreenPixelsTop, out ScreenPixelsWidth, out ScreenPixelsHeight, obj.ManagedObject);
        }

        /// <summary>
        /// Explicit interface implementation that returns the same ManagedApplication as the public
        /// property, typed as IApplication.
        /// </summary>
        IApplication IWindow.Application => Application;

        internal static void NotifyBeginScrollIntoView()
        {
            // Interlocked keeps the counter correct when scrolls begin or end on different threads
            // at once.
            Interlocked.Increment(ref _scrollIntoViewLevel);
        }

        internal static void NotifyEndScrollIntoView()
        {
            Interlocked.Decrement(ref _scrollIntoViewLevel);
        }
    }
}
