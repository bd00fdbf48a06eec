/*
 * Forwards text insertion and replacement at character offsets to an IAccessibleEditableText
 * object.
 */
using IAccessible2Lib;

namespace ManagedIAccessible2
{
    public class AccessibleEditableText : ManagedObject
    {
        public AccessibleEditableText(IAccessibleEditableText acc) : base(acc)
        {
        }

        private new IAccessibleEditableText InnerObject => (IAccessibleEditableText)base.InnerObject;

        public void InsertText(int offset, string text)
        {
            // The interop signature takes the string by ref, so only the local parameter can
            // change, never the caller's variable.
            InnerObject.insertText(offset, ref text);
        }

        public void ReplaceText(int startOffset, int endOffset, string text)
        {
            InnerObject.replaceText(startOffset, endOffset, ref text);
        }
    }
}
