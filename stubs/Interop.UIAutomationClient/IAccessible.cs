// Stand-in for the IAccessible that tlbimp declares in UIAutomationClient (oleacc.idl's interface, imported by
// UIAutomationClient.idl); the code only casts to it and passes it to IUIAutomation.ElementFromIAccessible.
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    [ComImport, Guid("618736E0-3C3D-11CF-810C-00AA00389B71"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccessible
    {
    }
}
