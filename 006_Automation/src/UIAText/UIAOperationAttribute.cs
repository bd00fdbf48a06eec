/*
 * Method aspect that runs VerifyAccess before each woven method on an IUIAObject. If that method
 * throws, the exception is tagged with the editor info of the object's application.
 */
using System;
using System.Diagnostics;
using AutomationCommon;
using MethodBoundaryAspect.Fody.Attributes;

namespace UIAText
{
    [DebuggerStepThrough]
    public class UIAOperationAttribute : OnMethodBoundaryAspect
    {
        public override void OnEntry(MethodExecutionArgs arg)
        {
            var uiaObj = arg.Instance as IUIAObject;
            uiaObj?.VerifyAccess();
        }

        public override void OnException(MethodExecutionArgs arg)
        {
            var uiaObj = arg.Instance as IUIAObject;
            // When the instance is null or not an IUIAObject, both hooks do nothing.
            if (uiaObj != null)
            {
                ExceptionHelper.SetEditorName(arg.Exception, uiaObj.Application.EditorInfo);
            }
        }
    }
}
