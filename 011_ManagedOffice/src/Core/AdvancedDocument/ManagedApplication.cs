using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using PRITENOTextObjectModel;
using Application = Microsoft.Office.Interop.Word.Application;
using Range = Microsoft.Office.Interop.Word.Range;
using Window = Microsoft.Office.Interop.Word.Window;

namespace ManagedOffice
{
    /// <summary>
    /// Defines the Managed <see cref="Microsoft.Office.Interop.Word.Application"/> class.
    /// </summary>
    public class ManagedApplication : ManagedObject, IApplication, IDisposable
    {
        /// <summary>
        /// Gets the current application. SetCurrent must be called before this property is referenced.
        /// </summary>
        public static ManagedApplication Current
        {
            get { return _current; }
            private set { _current = value; }
        }

        private static ManagedApplication _current;

        /// <summary>
        /// Sets the current application. May only be called once; subsequent calls will throw.
        /// </summary>
        public static void SetCurrent(Application app)
        {
            if (app == null) {
                throw new ArgumentNullException(nameof(app));
            }
            if (Current != null) {
                throw new InvalidOperationException("ManagedApplication.Current already set.");
            }

            Current = new ManagedApplication(app, false);
        }

        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Interop.Word.Application"/> object.
        /// </summary>
        public Application ManagedObject => InnerObject as Application;

        /// <summary>
        /// Whether the wrapper still holds its COM object (it has not been disposed).
        /// </summary>
        public bool IsManagedObjectValid(ManagedObject obj) => obj != null && !obj.IsDisposed && obj.InnerObject != null;

        /// <summary>
        /// The collection of the <see cref="ManagedDocument"/> objects that correspond
        /// to all of the currently open documents.
        /// </summary>
        public ManagedDocuments Documents => new ManagedDocuments(ManagedObject.Documents);

        /// <summary>
        /// An interface for working with the currently selected text.
        /// </summary>
        public ManagedSelection Selection
            => Wrap(ManagedObject.Selection, x => new ManagedSelection(x));

        /// <summary>
        /// Gets the currently active window.
        /// </summary>
        public ManagedWindow ActiveWindow
        {
            get
            {
                Window activeWindow = null;
                try {
                    activeWindow = ManagedObject.ActiveWindow;
                } catch (COMException e) when (e.GetErrorCode() == 0x800A1098) {
                    // No active window is a valid state, so ignore that exception.
                }

                return Wrap(activeWindow, x => new ManagedWindow(x, "app"));
            }
        }

        /// <summary>
        /// Gets the running application's options.
        /// </summary>
        public ManagedOptions Options
            => Wrap(ManagedObject.Options, x => new ManagedOptions(x));

        /// <summary>
        /// Gets or sets the user initials of the current user. This property is independent of the regular username.
        /// </summary>
        public string UserInitials {
            get { return ManagedObject.UserInitials; }
            set { ManagedObject.UserInitials = value; }
        }

        /// <summary>
        /// Gets or sets the user name of the current user.
        /// </summary>
        public string UserName
        {
            get { return ManagedObject.UserName; }
            set { ManagedObject.UserName = value; }
        }

        /// <summary>
        /// Gets the name and version of the application.
        /// </summary>
        public string Caption
        {
            get { return ManagedObject.Caption; }
        }

        /// <summary>
        /// Gets the version number of the running application.
        /// </summary>
        public string Version
        {
            get { return ManagedObject.Version; }
        }

        /// <summary>
        /// Gets the build number of the running application.
        /// </summary>
        public string Build
        {
            get
            {
                try {
                    return ManagedObject.Build;
                } catch (COMException) {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the application window is periodically updated to reflect changes being
        /// made to a document.
        /// </summary>
        public bool ScreenUpdating
        {
            get { return ManagedObject.ScreenUpdating; }
            set { ManagedObject.ScreenUpdating = value; }
        }

        /// <summary>
        /// Gets the <see cref="ManagedWordBasic"/> class representing the Visual Basic macro language
        /// features inherited from Word versions 6.0 and earlier.
        /// </summary>
        public ManagedWordBasic WordBasic
        {
            get
            {
                var wordBasic = ManagedObject.WordBasic;
                return wordBasic != null ? new ManagedWordBasic(wordBasic) : null;
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="ManagedCOMAddIn"/> objects used to manage the available
        /// COM add-ins.
        /// </summary>
        public ManagedCOMAddIns COMAddIns
        {
            get { return new ManagedCOMAddIns(ManagedObject.COMAddIns); }
        }

        /// <summary>
        /// Gets a <see cref="ManagedUndoRecord"/> object that can be used to program Undo and Redo.
        /// </summary>
        public ManagedUndoRecord UndoRecord
        {
            get
            {
                var record = OfficeVersion.Is2010OrNewer ? ManagedObject.UndoRecord : null;
                return record != null ? new ManagedUndoRecord(record) : null;
            }
        }

        /// <summary>
        /// Gets the <see cref="ManagedCommandBars"/> object that represents the command bars in
        /// the application and all of its currently open files.
        /// </summary>
        public ManagedCommandBars CommandBars
            => Wrap(ManagedObject.CommandBars, x => new ManagedCommandBars(x));

        /// <summary>
        /// Creates a <see cref="ManagedApplication"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        /// <param name="canDispose">True if the managed object owns the COM object.</param>
        /// <param name="origin">Defines where an object was created. Used for debugging dangling objects.</param>
        public ManagedApplication(Application comObject, bool canDispose = true, string origin = "")
            : base(comObject, canDispose, origin) { }

        /// <summary>
        /// Returns an object that represents the attached template or the global template.
        /// </summary>
        public ManagedTemplate NormalTemplate => Wrap(ManagedObject.NormalTemplate, x => new ManagedTemplate(x));

        /// <summary>
        /// Returns a collection of <see cref="ManagedTemplate"/> objects that represents all the
        /// currently referenced document templates (both global templates and add-ins).
        /// </summary>
        public ManagedTemplates Templates => Wrap(ManagedObject.Templates, x => new ManagedTemplates(x));

        /// <summary>
        /// Converts distances in points to pixels (as measured on the monitor) for either horizontal
        /// or vertical positions.
        /// </summary>
        public float PointsToPixels(float heightPoints, bool p1)
        {
            return ManagedObject.PointsToPixels(heightPoints, p1);
        }

        /// <summary>
        /// Gets whether the application is able to quickly compute the distance between the endpoints of
        /// two arbitrary <see cref="ITextRange"/> objects. This is mandatory for cursor navigation due to
        /// how caret navigation is specified.
        /// </summary>
        bool IApplication.CanGetDistanceBetweenRangeEndpoints
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether bounding rectangles are supported by the application. If false, <see cref="ITextRange"/>
        /// objects need to provide their glyph bounds through <see cref="ITextRange.GlyphBoundsInBackingStore"/>.
        /// </summary>
        bool IApplication.SupportsBoundingRectangles
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether toggling "fine" shading of text highlight ranges at the native object layer is stable.
        /// </summary>
        bool IApplication.AreHighlightRangesLive
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Begins a new, saved undo action so that subsequent sets to the document are saved as one undo
        /// action. The caller must dispose the return value when they are done.
        /// </summary>
        IDisposable IApplication.OpenUndoContext(string name)
        {
            return new UndoContext(this, name);
        }

        /// <summary>
        /// This type helps access undo really conveniently from a using.
        /// </summary>
        private class UndoContext : IDisposable
        {
            private ManagedUndoRecord _undoRecord;

            public UndoContext(ManagedApplication app, string name)
            {
                _undoRecord = app.UndoRecord;
                _undoRecord?.StartCustomRecord(name);
            }

            public void Dispose()
            {
                if (_undoRecord != null) {
                    _undoRecord.EndCustomRecord();
                    _undoRecord.Dispose();
                    _undoRecord = null;
                }
            }
        }
    }
}
