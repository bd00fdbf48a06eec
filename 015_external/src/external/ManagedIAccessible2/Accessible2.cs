/*
 * Extends the Accessible wrapper to IAccessible2 objects, adding relations, states, unique ids,
 * application info and caret lookup. A plain IAccessible is upgraded through FromIAccessible,
 * which asks the object's IServiceProvider for IAccessible2 and returns null on failure or on any
 * exception. FromWindow and TryGetChild both go through it. UniqueID and WindowHandle are read
 * from COM once and then cached in nullable fields for the wrapper's lifetime.
 */
using System;
using IAccessible2Lib;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using IServiceProvider = Windows.Win32.System.Com.IServiceProvider;
using accessibility = Accessibility;

namespace ManagedIAccessible2
{
    public class Accessible2 : Accessible
    {
        private int? _uniqueID;
        private IntPtr? _windowHandle;

        public Accessible2(IAccessible2 innerObject) : base(innerObject)
        {
        }

        public new IAccessible2 InnerObject => (IAccessible2)base.InnerObject;

        /// <summary>
        /// Because the id is cached, IsEqual makes no second COM call on a wrapper that has already
        /// read it.
        /// </summary>
        public int UniqueID => _uniqueID ??= InnerObject.uniqueID;

        public new Accessible2? Parent
        {
            get
            {
                var parent = InnerObject.accParent;

                // A parent that is only a plain IAccessible yields null rather than a base
                // Accessible.
                return parent is null || parent is not IAccessible2 iAcc2
                    ? null
                    : new Accessible2(iAcc2);
            }
        }

        public int NRelations => InnerObject.nRelations;

        public int States => InnerObject.states;

        public int IndexInParent => InnerObject.indexInParent;

        public IntPtr WindowHandle => _windowHandle ??= InnerObject.windowHandle;

        public int Role => InnerObject.role();

        public string Attributes => InnerObject.attributes;

        public AccessibleApplication? Application
        {
            get
            {
                try
                {
                    // A direct interface cast is tried first. Otherwise the IServiceProvider is
                    // queried with the IAccessible2 GUID as the service id, and any exception
                    // yields null.
                    if (InnerObject is IAccessibleApplication application)
                    {
                        return new AccessibleApplication(application);
                    }

                    if (InnerObject is IServiceProvider serviceProvider
                        && serviceProvider.QueryService<IAccessibleApplication>(typeof(IAccessible2).GUID) is IAccessibleApplication iaccApp)
                    {
                        return new AccessibleApplication(iaccApp);
                    }
                }
                catch
                {
                }

                return null;
            }
        }

        public bool TryGetChild(int index, out Accessible2? child)
        {
            var childPointers = new object[1];

            if (PInvoke.AccessibleChildren(InnerObject, index, 1, childPointers, out int returned) == HRESULT.S_OK
                && returned > 0
                && childPointers[0] is accessibility.IAccessible childObject
                && FromIAccessible(childObject) is Accessible2 child2)
            {
                child = child2;
                return true;
            }

            child = null;
            return false;
        }

        public AccessibleRelation GetRelation(int relationIndex)
        {
            return new AccessibleRelation(InnerObject.get_relation(relationIndex));
        }

        public Accessible2 GetAccessibleWithCaret(out int caretOffset)
        {
            // Only IAccessible2_2 objects support this. The interop method's int result is the
            // caret offset, and a returned object that isn't IAccessible2 makes the cast throw
            // InvalidCastException.
            if (InnerObject is IAccessible2_2 inner)
            {
                caretOffset = inner.get_accessibleWithCaret(out object accessibleWithCaret);
                return new Accessible2((IAccessible2)accessibleWithCaret);
            }

            throw new NotSupportedException();
        }

        public bool IsEqual(Accessible2? other)
        {
            if (other == null)
            {
                return false;
            }

            // Reference equality short-circuits. Otherwise two wrappers are equal when their
            // unique ids match, which can call into COM on each side the first time.
            if (this == other)
            {
                return true;
            }

            return UniqueID == other.UniqueID;
        }

        public static Accessible2? FromIAccessible(accessibility.IAccessible accessible)
        {
            try
            {
                if (accessible is IServiceProvider serviceProvider
                    && serviceProvider.QueryService<IAccessible2>(typeof(accessibility.IAccessible).GUID) is IAccessible2 iAcc2)
                {
                    return new Accessible2(iAcc2);
                }
            }
            catch
            {
            }

            return null;
        }

        public static Accessible2? FromWindow(IntPtr hwnd, int idObject)
        {
            // Disposing the temporary wrapper nulls only its own reference.
            // SuppressReleaseComObject stays at its default of true, so the COM object isn't
            // released and the IAccessible2 obtained from it stays usable.
            using var accessible = Accessible.FromWindow(hwnd, idObject);
            return accessible is null ? null : Accessible2.FromIAccessible(accessible.InnerObject);
        }
    }
}
