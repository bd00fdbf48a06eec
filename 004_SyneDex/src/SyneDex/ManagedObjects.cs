/*
 * Wraps Outlook interop objects (application, explorer, inspector, selection, mail item) in
 * ManagedOutlookParent subclasses that expose a few of their members. Properties that hand back
 * COM objects read the raw value and test its runtime type. A matching object is wrapped in a new
 * managed object, while one of another type is released with Marshal.ReleaseComObject and null is
 * returned. OutlookApplication.Current holds a static application wrapper that is set once through
 * SetCurrent. ManagedExplorer and ManagedInspector are partial classes, and their Close events can
 * be raised only from inside the class through the private OnClose.
 */
using ManagedOffice;
using Microsoft.Office.Interop.Outlook;
using BrideDor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Explorer = Microsoft.Office.Interop.Outlook.Explorer;
using Inspector = Microsoft.Office.Interop.Outlook.Inspector;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;

namespace SyneDex.ManagedObjects
{
    public class ManagedSelection : ManagedOutlookParent<Selection>
    {
        public ManagedSelection(Selection comObject, bool canDispose = true) : base(comObject, canDispose)
        {
        }

        public int Count
        {
            // Reads the COM selection count on every access; nothing is cached.
            get { return ManagedObject.Count; }
        }
    }

    public partial class ManagedExplorer : ManagedOutlookParent<Explorer>
    {
        public string Caption
        {
            get { return ManagedObject.Caption; }
        }

        public ManagedSelection Selection
        {
            get
            {
                // Each access builds a new ManagedSelection over the current COM selection and
                // passes canDispose true.
                return Wrap(ManagedObject.Selection,
                    x => new ManagedSelection(x, true));
            }
        }

        public ManagedMailItem ActiveInlineResponse
        {
            get
            {
                // Only a mail item is wrapped. An inline response of any other type is released
                // here so its COM reference is not kept, and null is returned.
                var result = ManagedObject.ActiveInlineResponse;
                if (result != null)
                {
                    var mailItem = result as MailItem;
                    if (mailItem != null)
                    {
                        return new ManagedMailItem(mailItem);
                    }
                    Marshal.ReleaseComObject(result);
                }

                return null;
            }
        }

        public ManagedDocument ActiveInlineResponseWordEditor
        {
            get
            {
                // Same pattern as ActiveInlineResponse: the editor is wrapped only when it is a
                // Word Document and is released otherwise.
                var result = ManagedObject.ActiveInlineResponseWordEditor;
                if (result != null)
                {
                    var document = result as Microsoft.Office.Interop.Word.Document;
                    if (document != null)
                        return new ManagedDocument(document, true);

                    Marshal.ReleaseComObject(result);
                }
                return null;
            }
        }

        #region Event Handling

        /// <summary>
        /// OnClose is private, so only code in this class, including its other partial parts, can
        /// raise this event.
        /// </summary>
        public event EventHandler Close;

        private void OnClose()
        {
            Close?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }

    public partial class ManagedInspector : ManagedOutlookParent<Inspector>
    {
        public bool HasCurrentItem
        {
            get
            {
                // The item is fetched only to test whether one is present, then released at once
                // so no reference is held.
                var result = ManagedObject.CurrentItem;
                if (result != null)
                {
                    Marshal.ReleaseComObject(result);
                    return true;
                }
                return false;
            }
        }

        public ManagedMailItem CurrentMailItem
        {
            get
            {
                // Each call wraps a fresh reference to the current item. Items that are not a
                // MailItem are released and yield null.
                var result = ManagedObject.CurrentItem;
                if (result != null)
                {
                    var mailItem = result as MailItem;
                    if (mailItem != null)
                    {
                        return new ManagedMailItem(mailItem);
                    }
                    Marshal.ReleaseComObject(result);
                }
                return null;
            }
        }

        public OlEditorType EditorType
        {
            get
            {
                return ManagedObject.EditorType;
            }
        }

        public ManagedDocument WordEditor
        {
            get
            {
                // Wrapped only when the editor is a Word Document; any other object is released
                // and null is returned.
                var result = ManagedObject.WordEditor;
                if (result != null)
                {
                    var document = result as Microsoft.Office.Interop.Word.Document;
                    if (document != null)
                        return new ManagedDocument(document, true);
                    
                    Marshal.ReleaseComObject(result);
                }
                return null;
            }
        }

        public string Caption
        {
            get { return ManagedObject.Caption; }
        }

        public bool IsWordMail()
        {
            return ManagedObject.IsWordMail();
        }

        #region Event Handling

        /// <summary>
        /// Like the explorer's Close event, this can be raised only through the private OnClose
        /// inside this class.
        /// </summary>
        public event EventHandler Close;

        private void OnClose()
        {
            Close?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }

    public class ManagedMailItem : ManagedOutlookParent<MailItem>
    {
        public ManagedMailItem(MailItem comObject, bool canDispose = true) : base(comObject, canDispose)
        {
        }
    }


    public class OutlookApplication : ManagedOutlookParent<Application>
    {
        public OutlookApplication(Application comObject, bool canDispose = true)
            : base(comObject, canDispose)
        {
        }

        #region Static

        /// <summary>
        /// Only SetCurrent assigns this, and it refuses a second value, so the first application
        /// passed in stays current.
        /// </summary>
        public static OutlookApplication Current { get; private set; }

        public static void SetCurrent(Application app)
        {
            if (app == null)
            {
                throw new ArgumentNullException(nameof(app));
            }
            // A second call throws instead of replacing the existing wrapper.
            if (Current != null)
            {
                throw new InvalidOperationException("OutlookApplication.Current already set.");
            }
            // Created with canDispose false, unlike the wrappers that the properties and methods
            // here hand out, which pass true.
            Current = new OutlookApplication(app, false);
        }

        #endregion

        public ManagedInspector ActiveInspector()
        {
            // Each call wraps a fresh reference to the active inspector with canDispose true.
            return Wrap(ManagedObject.ActiveInspector(),
                x => new ManagedInspector(x, true));
        }

        /// <summary>
        /// Returns the base ManagedObject type, so callers must test whether they got a
        /// ManagedExplorer or a ManagedInspector. A window object of any other type is released and
        /// yields null.
        /// </summary>
        public ManagedOffice.ManagedObject ActiveWindow()
        {
            var result = ManagedObject.ActiveWindow();

            if (result != null)
            {
                var explorer = result as Explorer;
                if (explorer != null)
                {
                    return new ManagedExplorer(explorer, true);
                }
                var inspector = result as Inspector;
                if (inspector != null)
                {
                    return new ManagedInspector(inspector, true);
                }
                Marshal.ReleaseComObject(result);
            }
            return null;
        }

        public string Version
        {
            get { return ManagedObject.Version; }
        }

        public ManagedCOMAddIns COMAddIns
        {
            get
            {
                // A new wrapper is created on every access.
                return new ManagedCOMAddIns(ManagedObject.COMAddIns);
            }
        }
    }
}
