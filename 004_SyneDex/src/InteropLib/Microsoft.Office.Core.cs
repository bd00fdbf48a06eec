namespace Microsoft.Office.Core
{
    using System.Runtime.InteropServices;
    
    [TypeIdentifierAttribute("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.RibbonControlSize")]
    public enum RibbonControlSize
    {
        
        RibbonControlSizeRegular = 0,
        
        RibbonControlSizeLarge = 1,
    }
}
