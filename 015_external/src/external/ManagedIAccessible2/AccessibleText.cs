/*
 * Wraps an IAccessibleText object as an Accessible2 and forwards caret, selection, text retrieval,
 * character extent and scrolling calls by offset. The same COM object must also implement
 * IAccessible2, because the constructor casts it to that before handing it to the base, and
 * InnerObject casts back to IAccessibleText on every read. FromIAccessible obtains the text
 * interface through IServiceProvider and returns null on failure or exception.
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
    public class AccessibleText : Accessible2
    {
        /// <summary>
        /// A COM object that lacks IAccessible2 makes this cast throw InvalidCastException at
        /// construction.
        /// </summary>
        public AccessibleText(IAccessibleText innerObject) : base((IAccessible2)innerObject)
        {
        }

        /// <summary>
        /// Goes through the Accessible2 and ManagedObject getters, so it throws
        /// ObjectDisposedException after Dispose.
        /// </summary>
        public new IAccessibleText InnerObject => (IAccessibleText)base.InnerObject;

        /// <summary>
        /// The call returns a status code rather than throwing. Any status other than S_OK,
        /// including S_FALSE, yields -1 instead of the out value.
        /// </summary>
        public int CaretOffset => InnerObject.get_caretOffset(out int result) != HRESULT.S_OK.Value ? -1 : result;

        public int NSelections => InnerObject.nSelections;

        public int NCharacters => InnerObject.nCharacters;

        public IA2TextSegment OldText => InnerObject.oldText;

        public IA2TextSegment NewText => InnerObject.newText;

        public void AddSelection(int startOffset, int endOffset)
        {
            InnerObject.addSelection(startOffset, endOffset);
        }

        public void RemoveSelection(int selectionIndex)
        {
            InnerObject.removeSelection(selectionIndex);
        }

        public string GetText(int startOffset, int endOffset)
        {
            return InnerObject.get_text(startOffset, endOffset);
        }

        public int GetSelection(int selectionIndex, out int startOffset)
        {
            return InnerObject.get_selection(selectionIndex, out startOffset);
        }

        public int GetCharacterExtents(int offset, IA2CoordinateType coordType, out int x, out int y, out int width)
        {
            return InnerObject.get_characterExtents(offset, coordType, out x, out y, out width);
        }

        public string GetTextAtOffset(int offset, IA2TextBoundaryType boundaryType,
            out int startOffset, out int endOffset)
        {
            return InnerObject.get_textAtOffset(offset, boundaryType, out startOffset, out endOffset);
        }

        public string GetTextBeforeOffset(int offset, IA2TextBoundaryType boundaryType,
            out int startOffset, out int endOffset)
        {
            return InnerObject.get_textBeforeOffset(offset, boundaryType, out startOffset, out endOffset);
        }

        public string GetTextAfterOffset(int offset, IA2TextBoundaryType boundaryType,
            out int startOffset, out int endOffset)
        {
            return InnerObject.get_textAfterOffset(offset, boundaryType, out startOffset, out endOffset);
        }

        public void SetCaretOffset(int value)
        {
            InnerObject.setCaretOffset(value);
        }

        public void ScrollSubstringTo(int startIndex, int endIndex, IA2ScrollType scrollType)
        {
            InnerObject.scrollSubstringTo(startIndex, endIndex, scrollType);
        }

        public void ScrollSubstringToPoint(int startIndex, int endIndex, IA2CoordinateType coordinateType,
            int x, int y)
        {
            InnerObject.scrollSubstringToPoint(startIndex, endIndex, coordinateType, x, y);
        }

        public AccessibleText Clone()
        {
            // The clone wraps the same COM object, so both wrappers see the same caret and text
            // state, and disposing one leaves the other's reference intact.
            return new AccessibleText(InnerObject);
        }

        /// <summary>
        /// Hides Accessible2.FromIAccessible, so calls through this type return the text wrapper;
        /// the IAccessible GUID serves as the service id.
        /// </summary>
        public static new AccessibleText? FromIAccessible(accessibility.IAccessible accessible)
        {
            try
            {
                if (accessible is IServiceProvider serviceProvider
                    && serviceProvider.QueryService<IAccessibleText>(typeof(accessibility.IAccessible).GUID) is IAccessibleText iAccText)
                {
                    return new AccessibleText(iAccText);
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
