// Stand-in for MethodBoundaryAspect.Fody's attribute types (the package is not served here).
// The Fody weaver that would call these hooks around each marked method does not run in this build,
// so an aspect here only marks its methods.
using System;

namespace MethodBoundaryAspect.Fody.Attributes
{
    public enum FlowBehavior
    {
        Return = 1
    }

    // Which members of a marked class the aspect applies to.
    [Flags]
    public enum MulticastAttributes
    {
        Public = 1
    }

    public class MethodExecutionArgs
    {
        public object Instance { get; set; }

        public Exception Exception { get; set; }

        public FlowBehavior FlowBehavior { get; set; }

        public object ReturnValue { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Constructor)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public MulticastAttributes AttributeTargetMemberAttributes { get; set; }

        public virtual void OnEntry(MethodExecutionArgs arg)
        {
        }

        public virtual void OnException(MethodExecutionArgs arg)
        {
        }
    }
}
