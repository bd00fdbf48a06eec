/*
 * Adds hyperlinks to the text wrapper: their count, one link by index wrapped in a new
 * AccessibleHyperlink, and the link index found at a character offset. Each call is forwarded to
 * the IAccessibleHypertext object.
 */
using IAccessible2Lib;

namespace ManagedIAccessible2
{
    public class AccessibleHypertext : AccessibleText
    {
        internal AccessibleHypertext(IAccessibleHypertext innerObject) : base(innerObject)
        {
        }

        public new IAccessibleHypertext InnerObject => (IAccessibleHypertext)base.InnerObject;

        public int NHyperlinks => InnerObject.nHyperlinks;

        public AccessibleHyperlink GetHyperlink(int index)
        {
            return new AccessibleHyperlink(InnerObject.get_hyperlink(index));
        }

        public int GetHyperlinkIndex(int charIndex)
        {
            return InnerObject.get_hyperlinkIndex(charIndex);
        }
    }
}
