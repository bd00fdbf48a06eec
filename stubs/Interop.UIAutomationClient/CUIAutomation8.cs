// Stand-in for the CUIAutomation8 coclass of UIAutomationClient (UIAutomationClient.h): `new CUIAutomation8()` creates
// Windows' UI Automation client object, which the code then queries for IUIAutomation6.
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    [ComImport, Guid("E22AD333-B25F-460C-83D0-0581107395C9"), ClassInterface(ClassInterfaceType.None)]
    public class CUIAutomation8
    {
    }

    // The same coclass under the class name the type library importer gives it (the Word ribbon: new CUIAutomation8Class()).
    [ComImport, Guid("E22AD333-B25F-460C-83D0-0581107395C9"), ClassInterface(ClassInterfaceType.None)]
    public class CUIAutomation8Class
    {
    }
}
