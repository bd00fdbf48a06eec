/*
 * A method-boundary aspect that, when a decorated method throws, makes it return
 * DefaultReturnValue instead and sends the exception to GlobalExceptionHandler.LogError,
 * swallowing any failure of that logging itself.
 */
using JetBrains.Annotations;
using MethodBoundaryAspect.Fody.Attributes;

namespace CalnoVex
{
    public class LogAndIgnoreExceptionAttribute : OnMethodBoundaryAspect
    {
        [UsedImplicitly] public object DefaultReturnValue { get; set; }

        public override void OnException(MethodExecutionArgs arg)
        {
            arg.FlowBehavior = FlowBehavior.Return;
            arg.ReturnValue = DefaultReturnValue;

            try
            {
                GlobalExceptionHandler.LogError(arg.Exception);
            }
            catch (System.Exception) { }
        }
    }
}
