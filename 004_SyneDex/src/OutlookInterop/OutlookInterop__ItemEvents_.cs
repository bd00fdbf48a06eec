namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemEvents_10_AfterWriteEventHandler")]
    public delegate void ItemEvents_10_AfterWriteEventHandler();

    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemEvents_10_CloseEventHandler")]
    public delegate void ItemEvents_10_CloseEventHandler([In] [Out] ref bool Cancel);

    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemEvents_10_SendEventHandler")]
    public delegate void ItemEvents_10_SendEventHandler([In] [Out] ref bool Cancel);

    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemEvents_10_WriteEventHandler")]
    public delegate void ItemEvents_10_WriteEventHandler([In] [Out] ref bool Cancel);
}
