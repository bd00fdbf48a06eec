/*
 * Exposes the start and end indices of an IAccessibleHyperlink, read from COM on each access, with
 * the typed inner object kept private.
 */
using IAccessible2Lib;

namespace ManagedIAccessible2
{
    public class AccessibleHyperlink : ManagedObject
    {
        public AccessibleHyperlink(IAccessibleHyperlink innerObject) : base(innerObject)
        {
        }

        private new IAccessibleHyperlink InnerObject => (IAccessibleHyperlink)base.InnerObject;

        public int StartIndex => InnerObject.startIndex;

        public int EndIndex => InnerObject.endIndex;
    }
}
