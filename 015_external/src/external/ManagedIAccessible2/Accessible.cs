/*
 * Wraps a Microsoft Active Accessibility IAccessible COM object and forwards each property and
 * method to the inner object through the base class's InnerObject, which checks for disposal.
 * Results that are themselves IAccessible objects come back in new Accessible wrappers. Calls that
 * act on a child default to child id 0, the object itself. The static FromEvent and FromWindow
 * calls obtain a root object through oleacc and return null instead of throwing on any failure or
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Windows.Win32;
using Windows.Win32.Foundation;
using accessibility = Accessibility;

namespace ManagedIAccessible2
{
    public class Accessible : ManagedObject
    {
        /// <summary>
        /// Child id 0 addresses the object itself rather than one of its children; the name, value,
        /// role, location and state calls default to it.
        /// </summary>
        private const int CHILDID_SELF = 0;

        public Accessible(accessibility.IAccessible innerObject) : base(innerObject)
        {
            // The base constructor runs first and has already stored the reference, but this check
            // still rejects null so no wrapper around nothing is returned.
            _ = innerObject ?? throw new ArgumentNullException(nameof(innerObject));
        }

        /// <summary>
        /// Reading through base.InnerObject means any access after Dispose throws
        /// ObjectDisposedException, and every forwarding member below inherits that.
        /// </summary>
        public new accessibility.IAccessible InnerObject => (accessibility.IAccessible)base.InnerObject;

        public int ChildCount => InnerObject.accChildCount;

        public Accessible? Parent
        {
            get
            {
                var parent = InnerObject.accParent as accessibility.IAccessible;
                return parent is null ? null : new Accessible(parent);
            }
        }

        public Accessible? Focus
        {
            get
            {
                // accFocus is a VARIANT holding an int child id, an IAccessible object, or
                // neither; in the last case the getter returns null.
                object focus = InnerObject.accFocus;

                if (focus is int i)
                {
                    // Focus on the object itself returns this same wrapper, not a new one, so
                    // disposing the result disposes this instance.
                    if (i == CHILDID_SELF)
                    {
                        return this;
                    }

                    // If get_accChild yields anything but an IAccessible, control falls through
                    // and the getter returns null.
                    if (GetChild(i) is accessibility.IAccessible child)
                    {
                        return new Accessible(child);
                    }
                }
                else if (focus is accessibility.IAccessible ia)
                {
                    return new Accessible(ia);
                }

                return null;
            }
        }

        public object GetChild(int child)
        {
            return InnerObject.get_accChild(child);
        }

        public string? GetName(int child = CHILDID_SELF)
        {
            return InnerObject.get_accName(child);
        }

        public string? GetValue(int child = CHILDID_SELF)
        {
            return InnerObject.get_accValue(child);
        }

        public System.Windows.Forms.AccessibleRole GetRole(int child = CHILDID_SELF)
        {
            // A role reported as something other than an int maps to AccessibleRole.Default rather
            // than throwing.
            return InnerObject.get_accRole(child) is int roleID
                ? (System.Windows.Forms.AccessibleRole)roleID
                : System.Windows.Forms.AccessibleRole.Default;
        }

        public void Select(int flagsSelect, object varChild)
        {
            InnerObject.accSelect(flagsSelect, varChild);
        }

        public void Location(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, int varChild = CHILDID_SELF)
        {
            InnerObject.accLocation(out pxLeft, out pyTop, out pcxWidth, out pcyHeight, varChild);
        }

        public int? GetState(int child = CHILDID_SELF)
        {
            return InnerObject.get_accState(child) is int state
                ? state
                : (int?)null;
        }

        public bool TryGetChild(int index, out Accessible? child)
        {
            var childPointers = new object[1];

            // Asks AccessibleChildren for exactly one child starting at index. Success needs S_OK,
            // at least one returned entry and an IAccessible in it, so a child reported only as an
            // int id yields false.
            if (PInvoke.AccessibleChildren(InnerObject, index, 1, childPointers, out int returned) == HRESULT.S_OK
                && returned > 0
                && childPointers[0] is accessibility.IAccessible childObject)
            {
                child = new Accessible(childObject);
                return true;
            }

            child = null;
            return false;
        }

        public Accessible[] GetChildren()
        {
            List<Accessible> accessibles = new List<Accessible>();
            // Entries that aren't IAccessible objects are skipped, so the array can be shorter
            // than ChildCount.
            object[] pointers = InnerObject.GetChildren(out _);

            for (int i = 0; i < pointers.Length; i++)
            {
                if (pointers[i] is accessibility.IAccessible accessible)
                {
                    accessibles.Add(new Accessible(accessible));
                }
            }

            return accessibles.ToArray();
        }

        public static Accessible? FromEvent(HWND hwnd, int id, int childId)
        {
            try
            {
                // In the default unchecked context the signed ids are cast to uint bit for bit, so
                // -4 becomes 0xFFFFFFFC. Any exception is swallowed and null is returned.
                if (PInvoke.AccessibleObjectFromEvent(
                    hwnd,
                    (uint)id,
                    (uint)childId,
                    out accessibility.IAccessible ppacc,
                    out _) == HRESULT.S_OK
                    && ppacc is not null)
                {
                    return new Accessible(ppacc);
                }
            }
            catch
            {
            }

            return null;
        }

        public static Accessible? FromWindow(IntPtr hwnd, int idObject = 0)
        {
            try
            {
                object? result = null;
                var iid = typeof(accessibility.IAccessible).GUID;

                // The IAccessible GUID is passed as the requested interface id, and idObject
                // defaults to 0, OBJID_WINDOW.
                if (PInvoke.AccessibleObjectFromWindow(hwnd, idObject, ref iid, ref result) == HRESULT.S_OK
                    && result is accessibility.IAccessible ppacc)
                {
                    return new Accessible(ppacc);
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
