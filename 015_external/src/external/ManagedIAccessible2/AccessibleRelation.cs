/*
 * Wraps an IAccessibleRelation, exposing its type string, its target count and its targets by
 * index.
 */
using IAccessible2Lib;

namespace ManagedIAccessible2
{
    public class AccessibleRelation : ManagedObject
    {
        internal AccessibleRelation(IAccessibleRelation innerObject) : base(innerObject)
        {
        }

        private new IAccessibleRelation InnerObject => (IAccessibleRelation)base.InnerObject;

        public string RelationType => InnerObject.relationType;

        public int NTargets => InnerObject.nTargets;

        public Accessible2? GetTarget(int targetIndex)
        {
            // A target that isn't an IAccessible2 object comes back as null rather than as a plain
            // Accessible.
            return InnerObject.get_target(targetIndex) is IAccessible2 target
                ? new Accessible2(target)
                : null;
        }
    }
}
