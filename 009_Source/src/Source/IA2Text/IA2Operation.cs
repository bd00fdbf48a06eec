/*
 * Method-boundary aspect that checks thread access and disposal on entry to an IA2Object member
 * and tags exceptions with the editor's name.
 */
using AutomationCommon;
using MethodBoundaryAspect.Fody.Attributes;
using System;

namespace IA2Text;

internal class IA2OperationAttribute : OnMethodBoundaryAspect
{
    public override void OnEntry(MethodExecutionArgs arg)
    {
        if (arg.Instance is IA2Object o)
        {
            o.VerifyAccess();
        }
    }

    public override void OnException(MethodExecutionArgs arg)
    {
        if (arg.Instance is IA2Object o)
        {
            // Tags the exception with the owning application's editor info before it propagates.
            ExceptionHelper.SetEditorName(arg.Exception, o.Application.EditorInfo);
        }
    }
}
