/*
 * Extension helpers over managed wrappers for MSAA and IAccessible2 objects: reading bounds and
 * character extents into Rectangles, testing state bit masks, checking liveness and focus,
 * enumerating children and walking ancestors. Focus needs both the wrapper's Focused state and a
 * Win32 check that the owning GUI thread's focus window is the object's window or a child of it.
 * The As* helpers wrap the inner COM object in a typed wrapper when it implements the matching
 * interface, and return null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IAccessible2Lib;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using accessibility = Accessibility;

namespace ManagedIAccessible2
{
    public static class Extensions
    {
        public static Rectangle GetLocation(this Accessible accessible)
        {
            accessible.Location(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight);
            return new Rectangle(pxLeft, pyTop, pcxWidth, pcyHeight);
        }

        public static bool HasState(this Accessible accessible, AccessibleStates state)
        {
            // Every bit of the mask must be set, so a combined flag value is true only if all its
            // bits are present.
            return ((accessible.GetState() & (int)state)) == (int)state;
        }

        public static bool HasState(this Accessible2 accessible, IA2States state)
        {
            return (accessible.States & (int)state) == (int)state;
        }

        public static bool IsAlive(this Accessible2 accessible)
        {
            // A disposed wrapper is reported dead without touching COM.
            if (accessible.IsDisposed)
            {
                return false;
            }

            try
            {
                // Gets the unique ID here to verify if the IAccessible is alive
                _ = accessible.InnerObject.uniqueID;
                return true;
            }
            catch
            {
            }

            return false;
        }

        public static bool IsFocused(this Accessible2 accessible)
        {
            return IsWindowFocused((HWND)accessible.WindowHandle)
                && accessible.HasState(AccessibleStates.Focused);
        }

        /// <summary>
        /// The wrapper's call returns the height and gives x, y and width through out parameters.
        /// </summary>
        public static Rectangle GetCharacterExtents(this AccessibleText accessible, int offset, IA2CoordinateType coordType)
        {
            var height = accessible.GetCharacterExtents(offset, coordType, out int x, out int y, out int width);
            return new Rectangle(x, y, width, height);
        }

        public static object[] GetChildren(this accessibility.IAccessible accessibleObject, out int childrenReturned)
        {
            // A count of zero or less skips the native call and yields an empty array.
            var count = accessibleObject.accChildCount;
            object[]? children = null;
            childrenReturned = 0;

            if (count > 0)
            {
                children = new object[count];
                // childrenReturned may be smaller than count, leaving trailing null slots, so
                // callers should read only that many entries. Only E_INVALIDARG throws; any other
                // HRESULT returns the array as filled.
                if (PInvoke.AccessibleChildren(accessibleObject, 0, count, children, out childrenReturned) == HRESULT.E_INVALIDARG)
                {
                    throw new Exception();
                }
            }

            return children ?? Array.Empty<object>();
        }

        public static IEnumerable<IAccessible2> GetAncestors(this IAccessible2 accessibleObject)
        {
            // Enumeration is lazy and stops at the first parent that is null or does not implement
            // IAccessible2.
            var parent = accessibleObject.accParent as IAccessible2;

            while (parent != null)
            {
                yield return parent;
                parent = parent.accParent as IAccessible2;
            }
        }

        public static IEnumerable<Accessible2> GetAncestors(this Accessible2 accessibleObject)
        {
            var parent = accessibleObject.Parent;

            while (parent != null)
            {
                yield return parent;
                parent = parent.Parent;
            }
        }

        /// <summary>
        /// An object counts as its own ancestor. Each ancestor is first passed to the optional
        /// callback, and a non-null answer ends the search with that result. Example: with parents
        /// P1 then P2, a callback returning null for P1, and P2 matching this, the result is true.
        /// </summary>
        public static bool IsAncestorOf(this Accessible2 @this, Accessible2 descendant, Func<int, bool?>? isAncestorOf = null)
        {
            if (descendant.UniqueID == @this.UniqueID)
            {
                return true;
            }

            foreach (var ancestor in GetAncestors(descendant))
            {
                if (isAncestorOf?.Invoke(ancestor.UniqueID) is bool value)
                {
                    return value;
                }

                if (ancestor.UniqueID == @this.UniqueID)
                {
                    return true;
                }
            }

            return false;
        }

        public static Accessible2? AsAccessible2(this Accessible accessibleObject)
        {
            return Accessible2.FromIAccessible(accessibleObject.InnerObject);
        }

        public static AccessibleText? AsAccessibleText(this ManagedObject accessibleObject)
        {
            return accessibleObject.InnerObject is IAccessibleText text
                ? new AccessibleText(text)
                : null;
        }

        public static AccessibleHypertext? AsAccessibleHypertext(this ManagedObject accessibleObject)
        {
            return accessibleObject.InnerObject is IAccessibleHypertext hypertext
                ? new AccessibleHypertext(hypertext)
                : null;
        }

        public static AccessibleEditableText? AsAccessibleEditableText(this ManagedObject accessibleObject)
        {
            return accessibleObject.InnerObject is IAccessibleEditableText editableText
                ? new AccessibleEditableText(editableText)
                : null;
        }

        private static bool IsWindowFocused(HWND hwnd)
        {
            var info = new GUITHREADINFO
            {
                cbSize = (uint)Marshal.SizeOf<GUITHREADINFO>()
            };

            // cbSize must be set before the call. GetGUIThreadInfo is given the thread that owns
            // the window, and a failed call means not focused.
            var threadResult = (bool)PInvoke.GetGUIThreadInfo(PInvoke.GetWindowThreadProcessId(hwnd, out _), ref info);
            // Focus on a child control of the window also counts as focused.
            return threadResult && (info.hwndFocus == hwnd || PInvoke.IsChild(hwnd, info.hwndFocus));
        }
    }
}
